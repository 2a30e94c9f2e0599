using UnityEngine;

public class interneterror : MonoBehaviour
{
	/// <summary>
	/// On the home screen this hides its own object. During play it shows the game-over panel and
	/// stays visible.
	/// </summary>
	public void onCloseButtton()
	{
		if (!PlayerController.instance.IsHomescreen)
		{
			GamePlayUIController.instance.gameOver.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
