/*
 * Builds an endless side-scrolling level from tile prefabs. Start lays a flat starting platform.
 * After that, whenever the player comes within eleven tile widths of the rightmost tile, Update
 * appends one random Section, and the player's score limits which kinds can appear. lastTileX is
 * the shared cursor: the platform sets it, and each section is placed to its right and then
 * advances it.
 */
using UnityEngine;

public class s_LevelGenerator : MonoBehaviour {

	float aspectRatio;

	/// <summary>
	/// Prefabs chosen by CreateTile. The neutral set serves color 4, and each colored set serves
	/// one of colors 0 to 3.
	/// </summary>
	public GameObject fallSxTile;
	public GameObject fallDxTile;
	public GameObject groundTile;
	public GameObject undergroundTile;
	public GameObject wallBottomTile;
	public GameObject wallMiddleTile;
	public GameObject wallTopTile;
	public GameObject obstacleMiddelTile;
	public GameObject obstacleSxTile;
	public GameObject obstacleDxTile;
	public GameObject groundBlueDxTile;
	public GameObject groundBlueMiddleTile;
	public GameObject groundBlueSxTile;
	public GameObject bottomBlueTile;
	public GameObject topBlueTile;
	public GameObject middleBlueTile;
	public GameObject groundGreenDxTile;
	public GameObject groundGreenMiddleTile;
	public GameObject groundGreenSxTile;
	public GameObject bottomGreenTile;
	public GameObject topGreenTile;
	public GameObject middleGreenTile;
	public GameObject groundRedDxTile;
	public GameObject groundRedMiddleTile;
	public GameObject groundRedSxTile;
	public GameObject bottomRedTile;
	public GameObject topRedTile;
	public GameObject middleRedTile;
	public GameObject groundYellowDxTile;
	public GameObject groundYellowMiddleTile;
	public GameObject groundYellowSxTile;
	public GameObject bottomYellowTile;
	public GameObject topYellowTile;
	public GameObject middleYellowTile;

	public GameObject player;

	/// <summary>
	/// World y of row 0; row n sits n tile widths above it.
	/// </summary>
	private float groundY;
	/// <summary>
	/// Width of one grid column. It is taken from the player, so all spacing scales with it.
	/// </summary>
	private float tileWidth;
	/// <summary>
	/// World x of the rightmost column placed so far; new sections start one tile width to its
	/// right.
	/// </summary>
	private float lastTileX;
	private float nextUpdate;

	// Use this for initialization
	void Start () {
		groundY = -4.5f;
		CreateStartingPlatform();
	}

	int detectDifficulty (){
		int numberOfSectionType = Section.sectionsNumberType;
		GameObject playerHandler = GameObject.FindGameObjectWithTag("Player");
		long[] playerScore = playerHandler.GetComponent<s_PgController>().getScore();
		// Integer division: a score of 25 gives 25/10 + 4 = 6, any score below 10 gives 4, and 50
		// or more reaches the cap of 9.
		int level = (int)playerScore[0]/10 + 4;
		if (level > numberOfSectionType){
			return numberOfSectionType;
		}
		else {
			return level;
		}
	}

	void CreateRandomSection()
	{
		// The int overload of Random.Range excludes the max, so a difficulty of 6 picks k from 0
		// to 5, and only Section0 to Section5 can appear.
		int k = Random.Range(0, detectDifficulty());
		Section newSection;
		// Each k builds its own section, and any k without its own case builds Section0.
		switch (k){
			case 1:
				newSection= new Section1();
				break;
			case 2:
				newSection = new Section2();
				break;
			case 3:
				newSection = new Section3();
				break;
			case 4:
				newSection = new Section4();
				break;
			case 5:
				newSection = new Section5();
				break;
			case 6:
				newSection = new Section6();
				break;
			case 7:
				newSection = new Section7();
				break;
			case 8:
				newSection = new Section8();
				break;
			default:
				newSection = new Section0();
				break;
		}
		CreateTileSection(newSection);
	}


	// Update is called once per frame
	void Update () {

		Vector3 playerPosition = player.transform.position;
		// At most one section is added per frame, and adding continues on later frames until
		// lastTileX is eleven tile widths ahead. With a width of 1, a player at x 0 and lastTileX
		// 8 triggers a section, because 8 is under 11.
		if (lastTileX-playerPosition.x < tileWidth * 11)
		{
			CreateRandomSection();
		}
	}

	/// <summary>
	/// Sets tileWidth from the width of the player's renderer bounds. It places a ground tile at
	/// minus six widths, then one per width from minus five to eight, and leaves lastTileX on the
	/// last one placed. With a width of 1, that makes fifteen tiles from x -6 to 8 and sets
	/// lastTileX to 8.
	/// </summary>
	void CreateStartingPlatform()
	{
		//variable initialization 
		tileWidth = player.GetComponent<Collider2D>().renderer.bounds.size.x;

		//before level
		float pos = -tileWidth * 6;
		Vector3 spawnPosition = new Vector3(pos, groundY, 0);
		Instantiate(groundTile, spawnPosition, Quaternion.identity);
		
		//enough tiles to fill width of level

		for(pos = -tileWidth * 5; pos<=tileWidth*8; pos+=tileWidth)
		{
			spawnPosition = new Vector3(pos, groundY, 0);
			Instantiate(groundTile, spawnPosition, Quaternion.identity);
		}
		lastTileX = spawnPosition.x;
	}

	/// <summary>
	/// Column c goes to lastTileX + width*(c+1), and row r goes to groundY + width*r. Afterwards
	/// lastTileX moves right by (largest column + 1) widths, so Section1, whose columns reach 4,
	/// advances five widths and leaves a hole at column 2. maxX starts at 0, so the cursor always
	/// advances at least one width.
	/// </summary>
	void CreateTileSection(Section section)
	{
		int maxX = 0;
		foreach(Tile t in section.tiles){
			Vector3 pos = new Vector3(lastTileX+tileWidth*(t.coord.x+1), groundY+t.coord.y*tileWidth, 0);
			CreateTile(pos, t.type, t.color);
			int tempX = (int)t.coord.x;
			if(tempX>maxX) maxX = tempX;
		}
		//update static position for new section
		lastTileX += tileWidth*(maxX+1);
	}

	/// <summary>
	/// Unknown colors place nothing, and so do types outside 0 to 5 for colors 0 to 3 or outside 0
	/// to 9 for color 4.
	/// </summary>
	void CreateTile(Vector3 pos, int t, int c)
	{
		switch(c){
			case 0://blue
				switch(t){
					case 0://wall (sx down)
						Instantiate(groundBlueSxTile, pos, Quaternion.identity);
						break;
					case 1://wall (dx down)
						Instantiate(groundBlueDxTile, pos, Quaternion.identity);
						break;
					case 2://wall (bottom)
						Instantiate(bottomBlueTile, pos, Quaternion.identity);
						break;
					case 3://wall (middle)
						Instantiate(middleBlueTile, pos, Quaternion.identity);
						break;
					case 4://wall (top middle)
						Instantiate(topBlueTile, pos, Quaternion.identity);
						break;
					case 5://ground only middle
						Instantiate(groundBlueMiddleTile, pos, Quaternion.identity);
						break;
					default:
						break;
				}
				break;
			case 1://green
				switch(t){
					case 0://wall (sx)
						Instantiate(groundGreenSxTile, pos, Quaternion.identity);
						break;
					case 1://wall (dx)
						Instantiate(groundGreenDxTile, pos, Quaternion.identity);
						break;
					case 2://wall (bottom)
						Instantiate(bottomGreenTile, pos, Quaternion.identity);
						break;
					case 3://wall (middle)
						Instantiate(middleGreenTile, pos, Quaternion.identity);
						break;
					case 4://wall (top middle)
						Instantiate(topGreenTile, pos, Quaternion.identity);
						break;
					case 5://ground only middle
						Instantiate(groundGreenMiddleTile, pos, Quaternion.identity);
						break;
					default:
						break;
				}
				break;
			case 2://red
				switch(t){
					case 0://wall (sx)
						Instantiate(groundRedSxTile, pos, Quaternion.identity);
						break;
					case 1://wall (dx)
						Instantiate(groundRedDxTile, pos, Quaternion.identity);
						break;
					case 2://wall (bottom)
						Instantiate(bottomRedTile, pos, Quaternion.identity);
						break;
					case 3://wall (middle)
						Instantiate(middleRedTile, pos, Quaternion.identity);
						break;
					case 4://wall (top middle)
						Instantiate(topRedTile, pos, Quaternion.identity);
						break;
					case 5://ground only middle
						Instantiate(groundRedMiddleTile, pos, Quaternion.identity);
						break;
					default:
						break;
				}
				break;
			case 3://yellow
				switch(t){
					case 0://wall (sx)
						Instantiate(groundYellowSxTile, pos, Quaternion.identity);
						break;
					case 1://wall (dx)
						Instantiate(groundYellowDxTile, pos, Quaternion.identity);
						break;
					case 2://wall (bottom)
						Instantiate(bottomYellowTile, pos, Quaternion.identity);
						break;
					case 3://wall (middle)
						Instantiate(middleYellowTile, pos, Quaternion.identity);
						break;
					case 4://wall (top middle)
						Instantiate(topYellowTile, pos, Quaternion.identity);
						break;
					case 5://ground only middle
						Instantiate(groundYellowMiddleTile, pos, Quaternion.identity);
						break;
					default:
						break;
				}
				break;
			case 4://no-color
				switch(t){
					case 0://soft fall(sx)
						Instantiate(fallSxTile, pos, Quaternion.identity);
						break;
					case 1://soft fall (dx)
						Instantiate(fallDxTile, pos, Quaternion.identity);
						break;
					case 2://ground only middle
						Instantiate(groundTile, pos, Quaternion.identity);
						break;
					case 3://underGround
						Instantiate(undergroundTile, pos, Quaternion.identity);
						break;
					case 4://wall bottom
						Instantiate(wallBottomTile, pos, Quaternion.identity);
						break;
					case 5://wall middle
						Instantiate(wallMiddleTile, pos, Quaternion.identity);
						break;
					case 6://wall top
						Instantiate(wallTopTile, pos, Quaternion.identity);
						break;
					case 7://obstacle(sx)
						Instantiate(obstacleSxTile, pos, Quaternion.identity);
						break;
					case 8://obstacle(middle)
						Instantiate(obstacleMiddelTile, pos, Quaternion.identity);
						break;
					case 9://obstacle(dx)
						Instantiate(obstacleDxTile, pos, Quaternion.identity);
						break;
						
					default:
						break;
				}
				break;

		}
	}
}
