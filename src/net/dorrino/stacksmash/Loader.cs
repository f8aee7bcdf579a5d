using UnityEngine;
using UnityEngine.UI;

namespace net.dorrino.stacksmash
{
    /// <summary>
    /// Loading bar with a percent label that follows the bar's fill edge.
    /// </summary>
    public class Loader : MonoBehaviour
    {
        public Text Label;
        public Image Bar;

        private void SetProgress(float progress)
        {
            var barRect = Bar.GetComponent<RectTransform>().rect;
            var barWidth = barRect.width;
            var barProgress = barWidth * progress;
            var labelWidth = Label.GetComponent<RectTransform>().rect.width;
            Label.text = $"{progress * 100:0}%";
            // Keeps the label inside the bar: with a 400 bar and an 80 label, x stays between 40
            // and 360 from the bar's left edge, in the bar's own space, then taken into the world.
            var labelX = barRect.x + Mathf.Clamp(barProgress, labelWidth / 2, barWidth - labelWidth / 2);
            Label.transform.position = new Vector3(Bar.transform.TransformPoint(labelX, 0, 0).x,
                Label.transform.position.y ,0);
            Bar.fillAmount = progress;
        }

        private void Update()
        {
            // Loops from 0 to 1 every 10 seconds of real time, ignoring timeScale; at 23.5 s it is
            // 0.35 ("35%").
            var progress = Time.realtimeSinceStartup % 10 / 10;
            SetProgress(progress);
        }
    }
}
