/*
 * Data holder on each level button; UI_SelectMapLevel reads curLevelData from it for selection and
 * combines levelGroupID and levelID to rank open levels.
 */
using UnityEngine;

public class UI_TaskSelectObject : MonoBehaviour
{	
	public GameLevelPool levelPool;
	
	public GameLeveGroup curLevelGroup;
	public GameLevelData curLevelData;

	public int levelGroupID;
	public int levelID;
}
