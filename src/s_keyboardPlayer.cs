using UnityEngine;

public class s_keyboardPlayer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Hides this object for the whole scene unless a keyboard player is set.
        if (!Settings.keyboardPlayer)
        {
             gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
