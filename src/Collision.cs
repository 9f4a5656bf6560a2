/*
 * Each frame, turns this object so its local x-axis points directly away from the object tagged
 * bodie.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        Vector3 dif = GameObject.FindGameObjectWithTag("bodie").transform.position - transform.position;
        dif.Normalize();
        float rot = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rot + 180);

    }
}
