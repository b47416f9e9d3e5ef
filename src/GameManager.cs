/*
 * Runs the mission loop for the scene. On load it reads the saved level index, places the player,
 * keeps only that level's child under Missions active, and reports its soldier count to the UI.
 * When a mission ends it resets zoom, deactivates tagged enemies, and removes projectors and blood
 * effects. It then restores the level's soldiers and the player's health, and on a pass moves to
 * the next level, wrapping to zero. It also saves unlock progress to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; PlayerManager reads CurLevelId through it, so it must be set before
    /// SelectMission runs in Start.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Child index equals the level id, and each mission's first child holds that level's enemy
    /// soldiers.
    /// </summary>
    public GameObject Missions;
    public bool DeactivateEnemySight;
    public int CurLevelId;
    GameObject player;
    GameObject trees;
    /// <summary>
    /// Its Length also serves as the soldier count that ResetLevel loops over.
    /// </summary>
    Vector3[] enemySoldierPositions;
    Quaternion[] enemySoldierRotations;
    Slider sldrZoom;

    void Awake () {
        Instance = this;

        player = GameObject.FindGameObjectWithTag("Player");
        GameObject.FindGameObjectWithTag("Canvas").transform.GetChild(0).gameObject.SetActive(true);
        trees = GameObject.Find("Trees");

        // PlayerPrefs returns 0 for a missing key, so a fresh install starts at the first mission.
        CurLevelId = PlayerPrefs.GetInt("CurrentLevelId");

        if (GameObject.Find("Sldr_Zoom"))
        {
            sldrZoom = GameObject.Find("Sldr_Zoom").GetComponent<Slider>();
        }
    }

    void Start () {
        if (GameObject.Find("Sldr_Zoom"))
        {
            sldrZoom = GameObject.Find("Sldr_Zoom").GetComponent<Slider>();
        }
        SelectMission();
    }

    void SelectMission()
    {
        player.GetComponent<PlayerManager>().FncPlayerLevelPosition();
        Missions.transform.GetChild(CurLevelId).gameObject.SetActive(true);
        for (int i = 0; i < Missions.transform.childCount; i++)
        {
            // Compares transforms, so only the chosen child stays active and every other mission
            // is disabled.
            if (Missions.transform.GetChild(CurLevelId) != Missions.transform.GetChild(i))
            {
                Missions.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        
        StoreInitialSoldierPositions(CurLevelId);
    }

    void StoreInitialSoldierPositions(int curLevelId)
    {
        // Sized from the current mission's soldier container.
        enemySoldierPositions = new Vector3[Missions.transform.GetChild(curLevelId).GetChild(0).transform.childCount];
        for (int i = 0; i < enemySoldierPositions.Length; i++)
        {
            enemySoldierPositions[i] = Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).position;
        }
        UiManager.Instance.FncSoldiersSpawned(enemySoldierPositions.Length);
    }

    void ResetLevel(int curLevelId)
    {
        player.GetComponent<DamageManager>().FncResetPlayerHealth();
        // The loop bound comes from the stored array, so the soldier container must keep the child
        // count it had when positions were stored.
        for (int i = 0; i < enemySoldierPositions.Length; i++)
        {
            Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).GetComponent<DamageManager>().FncResetEnemyHealth();
            if (Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).GetComponent<EnemyMarine>())
            {
                Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).GetComponent<EnemyMarine>().FncReset();
            }
            if (Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).GetComponent<EnemyMarine1>())
            {
                Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).GetComponent<EnemyMarine1>().FncReset();
            }
            // Reactivates every soldier after its reset.
            Missions.transform.GetChild(curLevelId).GetChild(0).transform.GetChild(i).gameObject.SetActive(true);

        }
        UiManager.Instance.FncSoldiersSpawned(enemySoldierPositions.Length);
    }

    void MissionProgress()
    {

    }

    void CallMissionComplete()
    {

    }

    public void FncMissionComplete(bool isMissionPassed)
    {
        // Img_Aim only exists while aiming, so the gun zooms out before the slider is reset.
        if (GameObject.Find("Img_Aim"))
        {
            player.GetComponent<GunHanddle>().ZoomOut();
            sldrZoom.value = sldrZoom.maxValue;
        }
        else
        {
            sldrZoom.value = sldrZoom.maxValue;
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<DamageManager>().FncDeactivate();
        }

        Projector[] projectors = FindObjectsOfType<Projector>();
        for (int i = 0; i < projectors.Length; i++)
        {
            Destroy(projectors[i].gameObject);
        }
        ParticleSystem[] blood = FindObjectsOfType<ParticleSystem>();
        for (int i = 0; i < blood.Length; i++)
        {
            // Only spawned blood effects are destroyed, and other particle systems stay.
            if(blood[i].name == "BloodFX(Clone)")
            Destroy(blood[i].gameObject);
        }
        if (isMissionPassed)
        {
            
            // The reset runs before the increment, so the finished level's soldiers are restored
            // before it is hidden.
            ResetLevel(CurLevelId);
            CurLevelId++;
            // With 3 missions and CurLevelId 2, the increment gives 3 > 2, so play wraps to 0.
            if (CurLevelId > Missions.transform.childCount - 1)
            {
                CurLevelId = 0;
            }
            SelectMission();
        }
        else
        {
            ResetLevel(CurLevelId);
        }

    }

    public void FncUnlockNewLevel()
    {
        // With 4 missions, CurLevelId 1 and unlocked 1: 2 > 1 and 2 <= 3 saves 2. On the last
        // mission nothing is saved.
        if (CurLevelId + 1 > PlayerPrefs.GetInt("UnlockedLevelId") && CurLevelId + 1 <= Missions.transform.childCount-1)
        {
            PlayerPrefs.SetInt("UnlockedLevelId", CurLevelId + 1);
        }
    }
}
