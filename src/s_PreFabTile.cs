using UnityEngine;

public class s_PreFabTile : MonoBehaviour {

    //0 = Picco 1 = UpRight 2 = UpLeft 3 = Cube 4 = TriangleLeft 5 = TriangleRight
    public int type;

    //0 = Blue 1 = Green 2 = Red 3 = Yellow 4 = Grey
    public int color;

    private Animator animator;

    public bool isGround;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        animator.SetInteger("color", color);
        animator.SetFloat("type", type);

        // Runs every frame, so a colour changed at runtime updates the tag and layer. Grey (4)
        // keeps the prefab's own tag and layer and so is never the same colour as the avatar.
        switch (color)
        {
            case 0:
                tag = "blue";
                gameObject.layer = 10;
                break;
            case 1:
                tag = "green";
                gameObject.layer = 11;
                break;
            case 2:
                tag = "red";
                gameObject.layer = 12;
                break;
            case 3:
                tag = "yellow";
                gameObject.layer = 13;
                break;
        }
	}
}
