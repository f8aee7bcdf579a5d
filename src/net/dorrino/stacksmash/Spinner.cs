/*
 * Rotates the object by Speed degrees each frame, not each second. With UseSine, each step is
 * scaled between 1 and 1 + SineStrength following |sin(time)|.
 */
using UnityEngine;


namespace net.dorrino.stacksmash
{
  public class Spinner : MonoBehaviour
  {
    public Vector3 Speed = new Vector3(0, 0, 100);
    public bool UseSine = true;
    public float SineStrength = 1;

    private void Update()
    {
      if(!gameObject.activeSelf) { return; }
      if (UseSine)
      {
        var strength = Mathf.Abs(Mathf.Sin(Time.time) * SineStrength) + 1;
        transform.Rotate(Speed * strength);
      }
      else
      {
        transform.Rotate(Speed);
      }
    }
  }
}
