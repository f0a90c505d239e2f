/*
 * Shows a text label and destroys its own object life_time seconds after the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public Text damageText;
    public float life_time;

    void OnEnable()
    {
        Destroy(gameObject, life_time);
    }

    public void SetText(string text)
    {
        damageText.text = text;
    }

}
