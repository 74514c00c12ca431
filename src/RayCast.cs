/*
 * Applies area damage by casting many physics rays in a sector, a full circle or a rectangle from
 * a Transform. Each method builds its ray list, casts every ray, collects each object tagged
 * "enemy" that a ray hits first, and calls TakeDamege once per collected object.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class RayCast : MonoBehaviour
{
    public static void RayCastSector(Transform t ,float angle , float radius ,float damage)
    {
        //扇形内射线的方向
        List<Vector3> vectorlist = new List<Vector3>();
        // Casts 101 rays from -angle/2 to +angle/2 around forward; for example, an angle of 90
        // gives steps of 0.9 degrees.
        int pointlimit = 100;
        //每次旋转的角度偏移量
        float deltaAngle = angle / pointlimit;
        for (int i = 0; i <= pointlimit; i++)
        {
            //从负方向一半角度开始旋转
            Vector3 vector = Quaternion.Euler(0, -angle / 2 + deltaAngle * i, 0) * t.forward;
            //扇形射线
            vectorlist.Add(vector);
        }
        // Keyed by GameObject, so an enemy struck by several rays is damaged only once.
        Dictionary<GameObject, bool> monstersDamageCalculated = new Dictionary<GameObject, bool>();
        for (int i = 0; i < vectorlist.Count; i++)
        {
            RaycastHit hitInfo;
           //对伤害范围内怪物计算攻击伤害
            if (Physics.Raycast(t.position + new Vector3(0, 0.5f, 0), vectorlist[i], out hitInfo, radius))
            {
                
                if(hitInfo.transform.CompareTag("enemy"))
                {
                    
                    monstersDamageCalculated[hitInfo.transform.gameObject] = true;
                }
            }
        }
        foreach(var kvp in monstersDamageCalculated)
        {
            if(kvp.Value)
            {
                // Every object tagged "enemy" must carry a MonsterCharacter component.
                kvp.Key.transform.GetComponent<MonsterCharacter>().TakeDamege(damage);
            }
        }
    }
    public static void RayCastCircle(Transform t , float radius,float damge)
    {
        List<Vector3> vectorlist = new List<Vector3>();
        // Casts 300 rays at 1.2-degree steps. The loop stops before 360 degrees, which would
        // repeat the first ray.
        int limit = 300;
        //计算角度
        float angle = 360f / limit;
        for (int i = 0; i < limit; i++)
        {
            Vector3 vector = Quaternion.Euler(0, angle * i, 0) * t.forward;
            vectorlist.Add(vector);
        }
        Dictionary<GameObject, bool> monstersDamageCalculated = new Dictionary<GameObject, bool>();
        for (int i = 0; i < vectorlist.Count; i++)
        {
            RaycastHit hitInfo;
            if (Physics.Raycast(t.position + new Vector3(0, 0.5f, 0), vectorlist[i], out hitInfo, radius))
            {
                
                if (hitInfo.transform.CompareTag("enemy"))
                {
                    
                    monstersDamageCalculated[hitInfo.transform.gameObject] = true;
                }
            }
        }
        foreach (var kvp in monstersDamageCalculated)
        {
            if (kvp.Value)
            {
                kvp.Key.transform.GetComponent<MonsterCharacter>().TakeDamege(damge);
            }
        }
    }
    public static void RayCastRectangle(Transform t, float longth, float width , float damage)
    {
        List<Vector3> vectorlist = new List<Vector3>();
        int limit = 100;
        //计算偏移量
        float deltawidth = width / limit;
        // Casts from 101 start points spread across the width along t.right, each forward for
        // longth; for example, a width of 2 spaces them 0.02 apart.
        for (int i = 0; i <= limit; i++)
        {
            //-width/2开始的平行线
            Vector3 vector = t.position + t.right * (-width / 2 + deltawidth * i) + new Vector3(0, 0.5f, 0);
            vectorlist.Add(vector);
        }
        Dictionary<GameObject, bool> monstersDamageCalculated = new Dictionary<GameObject, bool>();
        for (int i = 0; i < vectorlist.Count; i++)
        {
            RaycastHit hitInfo;
            if (Physics.Raycast(vectorlist[i], t.forward, out hitInfo, longth))
            {
                if (hitInfo.transform.CompareTag("enemy"))
                {
                    
                    monstersDamageCalculated[hitInfo.transform.gameObject] = true;
                }
            }
        }
        foreach (var kvp in monstersDamageCalculated)
        {
            if (kvp.Value)
            {
                kvp.Key.transform.GetComponent<MonsterCharacter>().TakeDamege(damage);
            }
        }
    }
}
