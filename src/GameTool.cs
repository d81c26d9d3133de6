/*
 * Random position helpers that pick a point uniformly in a box centred on a position, optionally
 * moved to the active terrain's height.
 */
using System;
using UnityEngine;

public class GameTool {
    public static Vector3 GetRandomInRangePosition(Vector3 position, float range) {
        return GetRandomInRangePosition(position, range, range, range);
    }

    /// <summary>
    /// Each range is a full width centred on position: x 10 with xRange 4 gives a value between 8
    /// and 12.
    /// </summary>
    public static Vector3 GetRandomInRangePosition(Vector3 position, float xRange, float yRange, float zRange) {
        return new Vector3(
            UnityEngine.Random.Range(position.x - xRange * 0.5f, position.x + xRange * 0.5f),
            UnityEngine.Random.Range(position.y - yRange * 0.5f, position.y + yRange * 0.5f),
            UnityEngine.Random.Range(position.z - zRange * 0.5f, position.z + zRange * 0.5f)
        );
    }

    /// <summary>
    /// The random y is replaced by the terrain height at the chosen x and z, so
    /// Terrain.activeTerrain must exist.
    /// </summary>
    public static Vector3 GetRangeRandomPositionInTerrainHight(Vector3 position, float range) {
        Vector3 randomPosition = GetRandomInRangePosition(position, range, range, range);
        float hight = Terrain.activeTerrain.SampleHeight(randomPosition);
        return new Vector3(randomPosition.x, hight, randomPosition.z);
    }
}
