/*
 * Loads the opponent prefab named by ControllerScript.team2 from Resources and renames it "Hips".
 * It is parented under this object with a fixed local scale, position and world angles, then this
 * object is sent playIdleAnimation.
 */
using UnityEngine;

public class EnemyInstantiationScript : MonoBehaviour
{

    void Awake()
    {
        print(ControllerScript.team2);
        GameObject enemy = Instantiate(Resources.Load("Prefabs/Opponents/Opponent_" + ControllerScript.team2)) as GameObject;
        print(enemy.name);
        enemy.name = "Hips";
        enemy.transform.parent = gameObject.transform;
        enemy.transform.localScale = new Vector3(1, 1, 1);
        enemy.transform.localPosition = new Vector3(1, 0.99f, 1);
        enemy.transform.eulerAngles = new Vector3(1, 14.8f, -1.52f);
        gameObject.SendMessage("playIdleAnimation");
    }
}
