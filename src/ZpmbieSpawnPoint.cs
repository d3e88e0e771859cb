using UnityEngine;

//Attach to spawn point
[System.Serializable]
public class ZpmbieSpawnPoint : MonoBehaviour {
 public GameObject[] obj;
 public float Delay;
 private float timer;
 private int rand;
 private int s;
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
 GameObject[] t = GameObject.FindGameObjectsWithTag("Enemy");
 if(timer > 0)
 timer -= Time.deltaTime;
 else
 {
 // Spawns only while fewer than 6 objects tagged Enemy exist. rand cycles through obj in order.
 if(t.Length <6)
 {
 timer = Delay;
 if(rand <= 12)
 Instantiate(obj[rand],transform.position,obj[rand].transform.rotation);
 if(rand < obj.Length-1)
 rand++;
 else
 rand = 0;
 if(s < spawn_point.Length-1)
 s++;
 else
 s = 0;
 }
 }
 }

}
