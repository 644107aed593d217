/*
 * Each frame, casts a ray from the screen-centre world point along this object's forward axis and
 * sets the flag to true only when the nearest hit not on layer 17 is a layer-0 collider tagged
 * "DeerCollider". It then broadcasts the flag through the static event.
 */
using System.Linq;
using UnityEngine;

public class ChangeCrossHair : MonoBehaviour
{
    public bool isEnemyDetected;

    public delegate void ChangeCrossHairEvent(bool isTarget);
    public static event ChangeCrossHairEvent OnChangeCrossHair;

    public Camera myCamera;
    public float DetectorLength = 20000f;

    private void Update()
    {
        var cpos = myCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        var crosshair = transform;

        // Sorted by distance, because RaycastAll returns hits in no guaranteed order.
        var hits = Physics.RaycastAll(cpos, crosshair.forward, DetectorLength).OrderBy(h => h.distance).ToArray();
        if (hits.Length == 0)
        {
            isEnemyDetected = false;
        }
        else
        {
            RaycastHit hit = hits[0];
            if (hit.collider)
            {
                if (hit.collider.gameObject.layer == 17)
                {
                    isEnemyDetected = false;
                    // If every hit is on layer 17, hit ends on the last one, and the test below
                    // yields false.
                    for (var i = 1; i < hits.Length; i++)
                    {
                        hit = hits[i];
                        if (hit.collider.gameObject.layer != 17) break;
                    }
                }

                if (hit.collider.gameObject.layer == 0 && hit.collider.CompareTag("DeerCollider"))
                    isEnemyDetected = true;
                else
                    isEnemyDetected = false;
            }
        }

        // Skips raising the event when nothing has subscribed.
        if (OnChangeCrossHair != null)
        {
            OnChangeCrossHair(isEnemyDetected);
        }
    }
}
