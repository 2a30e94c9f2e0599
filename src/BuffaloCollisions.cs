/*
 * Handles what the buffalo's trigger touches: walls burst apart, bricks count as coins while
 * riding, and obstacles cause a screen flash and a camera shake. A wall hit stores the wall in a
 * static field, scatters its child bricks, slows game time and plays tweens on the camera's
 * parent. A coroutine then freezes the bricks two real seconds later. PlayClicked reuses the
 * stored wall, so it depends on a wall having been hit first. The static fields are shared by all
 * instances.
 */
using UnityEngine;
using System.Collections;
using EZCameraShake;
using Facebook.Unity;
using DG.Tweening;
using UnityEngine.UI;

public class BuffaloCollisions : MonoBehaviour {
    AudioSource bricksound;
    int count;
    /// <summary>
    /// Set when the ridden buffalo hits an obstacle; Start clears it.
    /// </summary>
    public static bool isBuffhit = false;
    /// <summary>
    /// Not assigned in this class; it must hold an object with an Image before an obstacle hit.
    /// </summary>
    public static GameObject fadingCanvas;
    public static GameObject cameratween;
    public static GameObject wallparent;

   


    private void Start()
    {
        isBuffhit = false;
        // Publishes this object through the static cameratween field.
        cameratween = gameObject;
        bricksound = GetComponent<AudioSource>();
       
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.gameObject.tag == "wall")
        {
            wallparent =other.gameObject;
            int brickCount = other.transform.childCount;
            // Bricks are sorted by world position into four zones: x must lie between -3 and 3 and
            // y must be nonzero. A brick at x 3 or y 0 keeps its velocity.
            for (int i = 0; i < brickCount; i++)
            {
                Transform brick = other.transform.GetChild(i);
                if ((brick.position.x<0)&&( brick.position.y <0))
                {
                    if (brick.position.x > -3)
                    {
                        // Integer Random.Range excludes its max, so x is -4, -3 or -2 and z is -4
                        // to 14; a brick at (-1, -0.5) flies left and down.
                        brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4, -1), -1, Random.Range(-4, 15));
                    }
                }

                if ((brick.position.x < 0) && (brick.position.y >0))
                {

                    if (brick.position.x > -3)
                    {
                        brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4, -1), 2, Random.Range(-4, 15));
                    }
                }

                if (brick.position.x < 3 && brick.position.x >= 0 && brick.position.y <0)
                {
                    brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1, 4), -1, Random.Range(-4, 15));
                }
                if (brick.position.x < 3 && brick.position.x >= 0 && brick.position.y >0)
                {
                    // Lower-right bricks get x from -1 to 3, but upper-right bricks always get x
                    // from 1 to 3, pushing them right.
                    brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(1, 4), 2, Random.Range(-4, 15));

                }
              
            }

            // Slow motion explains why Stopflyingbricks waits in realtime: at a scale of 0.3, a 2
            // second scaled wait would last about 6.7 real seconds.
            Time.timeScale = 0.3f;
            // DOPlay resumes DOTween tweens whose target is the camera's parent object.
            Camera.main.transform.parent.DOPlay();
          
            StartCoroutine(Stopflyingbricks());
        }

        if (Playerctrl.isRidingbuff)
        {

            if (other.gameObject.tag == "bricks")
            {
                Debug.Log("buffalocollisions");
                // PlaySound stops and restarts this one shared source, so quick pickups cut each
                // other's sound short.
                AudioManager.Instance.PlaySound(AudioManager.Instance.brickSound);
                PlayerCollisions.collected++;
                // The saved mis_Coin total rises by one per brick and persists between sessions.
                count = PlayerPrefs.GetInt("mis_Coin", 0);
                count++;
                PlayerPrefs.SetInt("mis_Coin", count);
                // Deactivating the brick keeps it from triggering again.
                other.gameObject.SetActive(false);
            }
            else if ((other.gameObject.tag == "danger") || (other.gameObject.tag == "combo_obs") || (other.gameObject.tag == "obs_left") || (other.gameObject.tag == "obs_right"))
            {
                isBuffhit =true;
                // Flashes the overlay to 0.8 alpha in 0.1 s. Only after that does the obstacle
                // disappear and the overlay fade back out over 0.3 s.
                fadingCanvas.GetComponent<Image>().DOFade(0.8f, 0.1f).OnComplete(() =>
                {
                    other.gameObject.SetActive(false);
                    fadingCanvas.GetComponent<Image>().DOFade(0f, 0.3f); 
                });
              
                CameraShaker.Instance.Shake(CameraShakePresets.Explosion);

               
            }
        }
    }

    public void PlayClicked()
    {
        // Requires a prior wall hit, since wallparent is only set in OnTriggerEnter.
        int brickCount = wallparent.transform.childCount;
        for (int i = 0; i < brickCount; i++)
        {
            Transform brick = wallparent.transform.GetChild(i);

            if ((brick.position.x < 0) && (brick.position.y <0))
            {
                if (brick.position.x > -3)
                {
                    // Uses the same zones as the wall hit, but also turns on gravity so the
                    // launched bricks fall.
                    brick.GetComponent<Rigidbody>().useGravity = true;
                    brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4, -1), -1, Random.Range(-4, 15));
                }
            }

            if ((brick.position.x < 0) && (brick.position.y > 0))
            {

                if (brick.position.x > -3)
                {
                    brick.GetComponent<Rigidbody>().useGravity = true;
                    brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-4, -1), 2, Random.Range(-4, 15));
                }
            }

            if (brick.position.x < 3 && brick.position.x >= 0 && brick.position.y<0)
            {
                brick.GetComponent<Rigidbody>().useGravity = true;
                brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1, 4), -1, Random.Range(-4, 15));
            }
            if (brick.position.x < 3 && brick.position.x >= 0 && brick.position.y > 0)
            {
                brick.GetComponent<Rigidbody>().useGravity = true;
                brick.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(1, 4), 2, Random.Range(-4, 15));

            }
        }
    }
    IEnumerator Stopflyingbricks()
    {
        yield return new WaitForSecondsRealtime(2f); 
        int brickCount = wallparent.transform.childCount;
        for (int i = 0; i < brickCount; i++)
        {
            Transform brick = wallparent.transform.GetChild(i);
            // Zeroes the velocity of every child, including bricks never launched.
            brick.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    IEnumerator Buffalo_out()
    {
        yield return new WaitForSeconds(2f);
        // After 2 scaled seconds, slides the buffalo to z -11 over 1 s, then sets
        // Playerctrl.isBuffallowed.
        transform.gameObject.transform.DOMoveZ(-11f, 1f).OnComplete(() => {
            Playerctrl.isBuffallowed = true;
        });
       
    }



}
