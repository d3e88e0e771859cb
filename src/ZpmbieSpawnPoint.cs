using UnityEngine;

//Attach to spawn point
[System.Serializable]
public class ZpmbieSpawnPoint : MonoBehaviour {
 public GameObject[] obj;
 public float Delay;
 private float timer;
 private int enemyIndex;
 private int spawnIndex;
 //spawn point......
 public GameObject[] spawn_point;
 // Use this for initialization
 public virtual void  Start ()
 {
 // One random enemy appears at once, before the timer runs.
 int i = Random.Range(0,obj.Length);
 timer = Delay;
 Instantiate(obj[i],gameObject.transform.position,obj[i].transform.rotation);
 }
 
 // Update is called once per frame
 public virtual void  Update ()
 {
 GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
 if(timer > 0)
 timer -= Time.deltaTime;
 else
 {
 // Spawns only while fewer than 6 objects tagged Enemy exist. enemyIndex cycles through obj in order.
 if(enemies.Length <6)
 {
 timer = Delay;
 if(enemyIndex <= 12)
 Instantiate(obj[enemyIndex],transform.position,obj[enemyIndex].transform.rotation);
 if(enemyIndex < obj.Length-1)
 enemyIndex++;
 else
 enemyIndex = 0;
 if(spawnIndex < spawn_point.Length-1)
 spawnIndex++;
 else
 spawnIndex = 0;
 }
 }
 }

}
