using UnityEngine;

public class Pulsar : MonoBehaviour
{
    public float minScale = 1f;
    public float maxScale = 2f;
    public float speed = 1f;
    float pulse = 0f;

    // The pulse ring grows outward in push mode and shrinks inward in pull mode.
    public void setOutward(bool outward)
    {
        pulse = (pulse + speed * Time.deltaTime) % 1f;
        float s = outward ? Mathf.Lerp(minScale, maxScale, pulse) : Mathf.Lerp(maxScale, minScale, pulse);
        transform.localScale = new Vector3(s, s, s);
    }
}
