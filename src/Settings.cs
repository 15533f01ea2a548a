/*
 * Holds game state shared across scenes: how many players joined, how many are alive, a dead flag
 * for each of four slots, and whether the single player uses the keyboard. It also picks a random
 * color that belongs to a living player.
 */
using UnityEngine;

public static class Settings {
	public static int numPlayer = 1;
	public static int playerAlive = 1;
	public static bool pOneDead = false;
	public static bool pTwoDead = false;
	public static bool pThreeDead = false;
	public static bool pFourDead = false;
	public static bool keyboardPlayer = false;

	public static int NumPlayer {
		set {
			numPlayer = value;
			playerAlive = value;
		}
	}

	public static void setNotPlaying() {
		pOneDead = false;
		pTwoDead = false;
		pThreeDead = false;
		pFourDead = false;

		playerAlive = numPlayer;

		// Slots above numPlayer start out dead; for example, numPlayer 2 marks slots three and
		// four dead.
		if (numPlayer < 4) {
			pFourDead = true;
		}
		if (numPlayer < 3) {
			pThreeDead = true;
		}
		if (numPlayer < 2) {
			pTwoDead = true;
		}
	}

	public static int getRandomAliveColor() {
		if (playerAlive == 0) {
			return 4;
		} else if (playerAlive == 1) {
			// With one player alive, any color from 0 to 3 can be returned, whether or not its
			// slot is alive.
			return Random.Range(0, 4);
		} else {
			// The roll runs from 0 to numPlayer minus one. Each case then walks forward cyclically
			// to the first living slot, so a roll of 1 with slot two dead and slot three alive
			// returns 2. If every slot is dead, or the roll is above 3, the result is 4.
			int randomColor = Random.Range(0, numPlayer);

			switch (randomColor) {
				case 0:
					if (pOneDead == false) {
						randomColor = 0;
					} else if (pTwoDead == false) {
						randomColor = 1;
					} else if (pThreeDead == false) {
						randomColor = 2;
					} else if (pFourDead == false) {
						randomColor = 3;
					} else {
						randomColor = 4;
					}
					break;
				case 1:
					if (pTwoDead == false) {
						randomColor = 1;
					} else if (pThreeDead == false) {
						randomColor = 2;
					} else if (pFourDead == false) {
						randomColor = 3;
					} else if (pOneDead == false) {
						randomColor = 0;
					} else {
						randomColor = 4;
					}
					break;
				case 2:
					if (pThreeDead == false) {
						randomColor = 2;
					} else if (pFourDead == false) {
						randomColor = 3;
					} else if (pOneDead == false) {
						randomColor = 0;
					} else if (pTwoDead == false) {
						randomColor = 1;
					} else {
						randomColor = 4;
					}
					break;
				case 3:
					if (pFourDead == false) {
						randomColor = 3;
					} else if (pOneDead == false) {
						randomColor = 0;
					} else if (pTwoDead == false) {
						randomColor = 1;
					} else if (pThreeDead == false) {
						randomColor = 2;
					} else {
						randomColor = 4;
					}
					break;
				default:
					randomColor = 4;
					break;
			}
			return randomColor;
		}
	}
}
