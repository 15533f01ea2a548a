/*
 * Fades this object to 0.4 alpha while its player's dead flag in Settings is set, and keeps it
 * opaque otherwise, rechecking every frame.
 */
using UnityEngine;

public class s_alertEye : MonoBehaviour
{
    public int player;
    public bool status;

    // Use this for initialization
    void Start()
    {
        status = true;
    }

    // Update is called once per frame
    void Update()
    {
        // A player outside 1–4 leaves status at the true set in Start, so that object stays faded.
        switch (player)
        {
            case 1:
                status = Settings.pOneDead;
                break;
            case 2:
                status = Settings.pTwoDead;
                break;
            case 3:
                status = Settings.pThreeDead;
                break;
            case 4:
                status = Settings.pFourDead;
                break;
        }
        float alpha;
        if (status)
        {
            alpha = 0.4f;
        }
        else
        {
            alpha = 1f;
        }

        // Only alpha changes; the material's current RGB is copied back unchanged.
        renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);
    }
}
