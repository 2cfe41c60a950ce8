/*
 * Maps a level number to a fixed layout of fly positions and falls back to a random spot for any
 * other level. The constructor fills a Hashtable keyed by level with one Vector2 array per level.
 * getPosition looks the level up and turns the chosen entry into a ground-plane Vector3: the
 * entry's y becomes z and the height is 0. Levels without a layout, and every call to
 * getRandomPosition, use a point inside Fly's MIN/MAX bounds instead.
 */
using UnityEngine;
using System.Collections;

public class FlyPositionManager {

    Hashtable positionTable = null;
    Vector2 [] fly4 = {new Vector2(0.2f,0.2f), new Vector2(0.2f, -0.2f), new Vector2(-0.2f, 0.2f), new Vector2(-0.2f, -0.2f) };
    
    Vector2 [] fly9 = { 
        new Vector2(0,0), new Vector2(0.3f, 0 ), new Vector2(0.1f, 0.1f), 
        new Vector2(0.1f, -0.1f), new Vector2(0, 0.4f),new Vector2(-0.1f,0.1f),
        new Vector2(-0.1f, -0.1f), new Vector2(-0.3f, 0),new Vector2(0, -0.4f)};
    
    Vector2[] fly10 = { 
        new Vector2(0,0.35f), new Vector2(-0.1f,0.2f), new Vector2(-0.3f,0.2f), 
        new Vector2(-0.15f,0), new Vector2(0.1f,0.2f), new Vector2(0.15f, 0), 
        new Vector2(0.3f, 0.2f), new Vector2(0,-0.15f), new Vector2(0.25f,-0.25f),
        new Vector2(-0.25f, - 0.25f) };

    Vector2[] fly13 = { 
        new Vector2(0.4f,0f), new Vector2(0.3f, 0.15f), new Vector2(0.25f, 0.05f),
        new Vector2(0.15f, 0.2f), new Vector2(0.3f, -0.15f), new Vector2(0.15f, -0.2f),
        new Vector2(0f, 0.05f), new Vector2(0f, -0.05f), new Vector2(-0.15f, 0.15f),
        new Vector2(-0.3f, 0), new Vector2(-0.3f, 0.3f), new Vector2(-0.15f, -0.15f),
        new Vector2(-0.3f, -0.3f) };

    Vector2[] fly20 = {
        new Vector2(0,0), new Vector2(0.1f, 0.1f), new Vector2(0.3f, 0),
        new Vector2(0.3f, 0.2f), new Vector2(0.3f, -0.2f), new Vector2(0.15f,0.35f), 
        new Vector2(0.1f, 0.3f), new Vector2(0.05f, 0.25f), new Vector2(0, 0.15f),
        new Vector2(-0.1f, 0.1f),new Vector2(-0.3f, 0), new Vector2(-0.3f, 0.2f),
        new Vector2(-0.05f, 0.25f), new Vector2(-0.1f, 0.3f), new Vector2(-0.15f, 0.35f),
        new Vector2(-0.1f, -0.1f), new Vector2(0.1f, -0.1f), new Vector2(-0.3f, -0.2f),
        new Vector2(0, -0.15f), new Vector2(0, -0.3f)
    };

	public FlyPositionManager () {
        // Each key equals the length of its array (4, 9, 10, 13 and 20 entries), so at those
        // levels flyNumber 0 to level-1 has a slot; a larger index throws.
        positionTable = new Hashtable();
        positionTable.Add(4, fly4);
        positionTable.Add(9, fly9);
        positionTable.Add(10, fly10);
        positionTable.Add(13, fly13);
        positionTable.Add(20, fly20);
	}

    public Vector3 getPosition (int levelNum, int flyNumber) {
        if (positionTable.ContainsKey(levelNum)) {
            Vector2[] currentPositions = (Vector2[])positionTable[levelNum];
            Vector2 target = currentPositions[flyNumber];
            return new Vector3(target.x, 0, target.y);
        }
        return getRandomPosition();
    } 

    public Vector3 getRandomPosition()
    {
        // Random.value in [0,1] is spread over a span of |MIN_X|+|MAX_X| and then shifted down by
        // |MIN_X|. If MIN_X were -0.4 and MAX_X 0.4, a value of 0.5 would give 0, so the result
        // covers MIN_X..MAX_X whenever MIN_X ≤ 0 ≤ MAX_X.
        float posX = Random.value * (Mathf.Abs(Fly.MIN_X) + Mathf.Abs(Fly.MAX_X))   - Mathf.Abs(Fly.MIN_X);
        float posZ = Random.value * (Mathf.Abs(Fly.MIN_Z) + Mathf.Abs(Fly.MAX_Z))   - Mathf.Abs(Fly.MIN_Z);
        return new Vector3(posX, 0, posZ);
    }
}
