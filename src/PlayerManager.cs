/*
 * Moves and turns the player to the child of PlayerMissionPositions whose index equals the current
 * level id.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public Transform PlayerMissionPositions;

	public void FncPlayerLevelPosition()
    {
        transform.position = PlayerMissionPositions.GetChild(GameManager.Instance.CurLevelId).position;
        transform.rotation = PlayerMissionPositions.GetChild(GameManager.Instance.CurLevelId).rotation;
    }
}
