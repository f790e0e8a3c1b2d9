/*
 * Holds shared tag names and resolves the obstacle layer index by name on every read, giving -1 if
 * no layer has that name.
 */
using UnityEngine;

/*! \brief Tags class for Tag and Layer use.
 */
public class TagManager {
    public static readonly string spawnArea = "SpawnArea";
    public static readonly string parkingArea = "ParkingArea";
    public static readonly string checkpoint = "checkpoint";

    private static readonly string obstacleLayerName = "Obstacle";
    public static int obstacleLayer { get { return LayerMask.NameToLayer(obstacleLayerName); } }
}
