/*
 * Describes the building blocks of the generated level. A Section is a list of Tiles, and each
 * Tile has a grid column and row, a type and a color. The nine subclasses Section0 to Section8
 * fill that list in their constructors. Colored tiles take a color from
 * Settings.getRandomAliveColor, while color 4 marks neutral pieces. s_LevelGenerator turns these
 * grid values into world positions and prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Section
{
	public List<Tile> tiles;

	public Section()
	{
		tiles = new List<Tile>();
	}
	/// <summary>
	/// Number of section kinds. s_LevelGenerator uses it as the cap of its difficulty range,
	/// matching the nine subclasses here.
	/// </summary>
	public static int sectionsNumberType = 9;

	public void AddTile(Tile t)
	{
		
		tiles.Add(t);
	}
}

public class Section0 : Section
{
	/// <summary>
	/// The base constructor runs first, so tiles already exists when AddTile is called.
	/// </summary>
	public Section0(){
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 2, 4));
		AddTile(new Tile(2, 0, 2, 4));
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 2, 4));
	}
}

public class Section1 : Section
{
	public Section1(){
		AddTile(new Tile(0, 0, 2, 4));
		// Column 2 gets no tile, which leaves a one-tile gap between the pieces at columns 1 and
		// 3.
		AddTile(new Tile(1, 0, 0, 4));
		AddTile(new Tile(3, 0, 1, 4));
		AddTile(new Tile(4, 0, 2, 4));
	}
}

public class Section2 : Section
{
	public Section2(){
		// One color is drawn per section, so both sides of the gap share it.
		int color = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 0, color));//soft fall sx colored
		AddTile(new Tile(2, 0, 1, color));//soft fall dx colored
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 2, 4));
	}
}

public class Section3 : Section
{
	public Section3(){
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 2, 4));
		AddTile(new Tile(2, 0, 4, 4));//wall (obstacle)
		// Row 1 stacks a piece on top of the column-2 wall, one tile width above the ground.
		AddTile(new Tile(2, 1, 6, 4));
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 2, 4));
	}
}

public class Section4 : Section
{
	public Section4(){
		int color = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 2, 4));
		AddTile(new Tile(2, 0, 2, color));//wall (obstacle) colored
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 2, 4));	
		AddTile(new Tile(2, 1, 3, color));
		AddTile(new Tile(2, 2, 4, color));
	}
}

public class Section5 : Section
{
	public Section5(){
		// The two draws are independent and may give the same color.
		int color1 = Settings.getRandomAliveColor();
		int color2 = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 2, 4));	
		AddTile(new Tile(2, 0, 2, color1));
		AddTile(new Tile(2, 1, 3, color1));
		AddTile(new Tile(2, 2, 4, color1));
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 2, 4));
		AddTile(new Tile(5, 0, 2, color2));
		AddTile(new Tile(5, 1, 3, color2));
		AddTile(new Tile(5, 2, 4, color2));
		// Columns run to 7, so this section advances the level by eight tile widths.
		AddTile(new Tile(6, 0, 2, 4));
		AddTile(new Tile(7, 0, 2, 4));		
	}
}

public class Section6 : Section
{
	public Section6(){
		int color1 = Settings.getRandomAliveColor();
		int color2 = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 0, color1));//soft fall sx
		AddTile(new Tile(2, 0, 1, color1));//soft fall dx
		AddTile(new Tile(3, 0, 2, 4));
		AddTile(new Tile(4, 0, 0, color2));//soft fall sx colored
		AddTile(new Tile(5, 0, 1, color2));//soft fall dx colored
		AddTile(new Tile(6, 0, 2, 4));			
	}
}

public class Section7 : Section
{
	public Section7(){
		int color = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 0, color));//soft fall sx colored 
		AddTile(new Tile(2, 0, 5, color));//wall mid (hole) colored
		AddTile(new Tile(3, 0, 1, color));//soft fall dx colored
		AddTile(new Tile(4, 0, 2, 4));	
	}
}

public class Section8 : Section
{
	public Section8(){
		int color = Settings.getRandomAliveColor();
		AddTile(new Tile(0, 0, 2, 4));
		AddTile(new Tile(1, 0, 4, 4));//wall (obstacle 2 tiles)
		AddTile(new Tile(1, 1, 6, 4));
		AddTile(new Tile(2, 0, 2, 4));
		AddTile(new Tile(3, 0, 2, color));//wall (obstacle) colored
		AddTile(new Tile(3, 1, 3, color));
		AddTile(new Tile(3, 2, 4, color));			
		AddTile(new Tile(4, 0, 2, 4));
	}
}

public class Tile
{
	public Vector3 coord;
	public int type;
	public int color;

	public Tile(int x, int y, int type, int color)
	{
		// coord starts at zero; Set writes x and y in place and leaves z at 0.
		coord.Set(x, y, 0);
		this.type = type;
		this.color = color;
	}
}
