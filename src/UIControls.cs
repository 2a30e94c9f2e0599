using UnityEngine;
using Random = UnityEngine.Random;

public class UIControls : MonoBehaviour
{
	public static UIControls UIinstance;

	void Awake()
	{
		UIinstance = this;
	}

	/// <summary>
	/// Picks three different missions out of the eleven (0 to 10), saves them and hands them to
	/// missions so the new ones count at once.
	/// </summary>
	public void generateMission()
	{
		int first = Random.Range(0, 11);
		int second = first;
		while (second == first)
		{
			second = Random.Range(0, 11);
		}
		int third = first;
		while (third == first || third == second)
		{
			third = Random.Range(0, 11);
		}
		PlayerPrefs.SetInt("mission1", first);
		PlayerPrefs.SetInt("mission2", second);
		PlayerPrefs.SetInt("mission3", third);
		missions.MisInstancse.mission1 = first;
		missions.MisInstancse.mission2 = second;
		missions.MisInstancse.mission3 = third;
	}
}
