/*
 * Cycles weapon objects after an initial 20-second wait: each one is shown for 10 seconds, hidden,
 * and the next appears 35 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GunSpawner : MonoBehaviour
{
    public GameObject[] weapons;
    public int index;

    public virtual void Start()
    {
        StartCoroutine_Auto(ShowWeapon());
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator ShowWeapon()
    {
        yield return new WaitForSeconds(20f);
        while (true)
        {
            weapons[index].SetActive(true);
            yield return new WaitForSeconds(10f);
            if (weapons[index].active)
                weapons[index].SetActive(false);
            // After 3 the index wraps to 0, so only the first four entries of weapons are used, in
            // the order 0, 1, 2, 3, 0.
            if (index < 3)
                index++;
            else
                index = 0;
            yield return new WaitForSeconds(35f);
        }
    }

    public virtual void Main()
    {
    }
}
