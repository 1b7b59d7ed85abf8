/*
 * Spawns fish schools on a timer: Start calls CreateFishs every CreateFishsDelay seconds. Each
 * call picks a random spawn point, a fish prefab, and a school size and speed drawn from that
 * prefab's FishAttr limits. A coroutine then releases one fish per SameFishCreateDelay, either on
 * a fixed heading offset or with an Ef_ObjectTrun that keeps it turning. The coroutines run
 * independently, so schools overlap when spawning outlasts the repeat interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每次生成一种鱼，随机方式 直线 + 卷统
/// </summary>
/// 生成位置 + 面向角度
public class CreateFish : MonoBehaviour {

    public Transform Fish;                      //鱼的父对象
    public Transform[] CreatePositions;        //生成位置
    public GameObject[] FishPrefabs;           //预制体
    public float CreateFishsDelay = 0.5f;      //生成一波鱼的时间延迟
    public float SameFishCreateDelay = 0.6f;   //同一群鱼的之间的延迟

    private void Start()
    {
        InvokeRepeating("CreateFishs", 0, CreateFishsDelay);
    }
    //触发生成鱼
    private void CreateFishs()
    {
        //生成角度 + 生成数量 + 生成速度
        int i_Pos = Random.Range(0, CreatePositions.Length);//生成位置
        int i_FishPre = Random.Range(0, FishPrefabs.Length);//生成的鱼的种类
        //计算生成数量和生成速度
        int max = FishPrefabs[i_FishPre].GetComponent<FishAttr>().MaxNum;
        int maxSpeed = FishPrefabs[i_FishPre].GetComponent<FishAttr>().MaxSpeed;
        // Int Random.Range excludes its upper bound, so MaxNum 10 gives a school of 6 to 9.
        int randomNum = Random.Range(max / 2 + 1, max);
        int randomSpeed = Random.Range(maxSpeed / 2, maxSpeed);

        // Range(0, 2) yields 0 or 1, an even split between straight and turning schools.
        int m = Random.Range(0, 2);//生成方式
        if (m == 0)
        {
            //直线
            int ang = Random.Range(-22, 22);
            //生成鱼
            StartCoroutine(CreateStraightFishs(i_Pos, i_FishPre, randomNum, randomSpeed, ang));
        }
        else
        {
            //卷统
            int ang;
            // The turn rate comes from -20..-11 or 10..19 degrees per second, so the direction is
            // random but never near zero.
            if (Random.Range(0, 2) == 0)
            {
                ang = Random.Range(-20, -10);
            }
            else
            {
                ang = Random.Range(10, 20);
            }
            //生成鱼
            StartCoroutine(CreateTrunFishs(i_Pos, i_FishPre, randomNum, randomSpeed, ang));
        }
    }
    //创建直线鱼
    IEnumerator CreateStraightFishs(int CreatePosIndex, int FishPrefabsIndex, int Num, int Speed, int FishAngOffset)
    {
        // Each fish waits SameFishCreateDelay after the one before, so spawning 8 fish spans 7 ×
        // 0.6 = 4.2 seconds at the default.
        for (int i = 0; i < Num; i++)
        {
            // 生成鱼
            GameObject CFish = Instantiate(FishPrefabs[FishPrefabsIndex]);
            CFish.transform.SetParent(Fish, false);
            // 设置鱼的位置和朝向                 
            CFish.transform.localPosition = CreatePositions[CreatePosIndex].localPosition;
            // Ef_ObjectMove moves along local right, so each fish swims the way its rotated spawn
            // point faces.
            CFish.transform.localRotation = CreatePositions[CreatePosIndex].localRotation;
            // 偏移角度
            CFish.transform.Rotate(0, 0, FishAngOffset);
            //排序
            CFish.GetComponent<SpriteRenderer>().sortingOrder += i;
            // 设置鱼的移动速度
            CFish.AddComponent<Ef_ObjectMove>().Speed = Speed;
            // 延迟生成下一条鱼
            yield return new WaitForSeconds(SameFishCreateDelay);
        }
    }
    //创建卷统鱼
    IEnumerator CreateTrunFishs(int CreatePosIndex, int FishPrefabsIndex, int Num, int Speed, int AngSpeed)
    {
        for (int i = 0; i < Num; i++)
        {
            // 生成鱼
            GameObject CFish = Instantiate(FishPrefabs[FishPrefabsIndex]);
            CFish.transform.SetParent(Fish, false);
            // 设置鱼的位置和朝向                 
            CFish.transform.localPosition = CreatePositions[CreatePosIndex].localPosition;
            CFish.transform.localRotation = CreatePositions[CreatePosIndex].localRotation;
            //排序
            CFish.GetComponent<SpriteRenderer>().sortingOrder += i;
            // 设置鱼的移动速度
            CFish.AddComponent<Ef_ObjectMove>().Speed = Speed;
            // A constant forward speed plus a constant rotation makes these fish trace circular
            // arcs.
            CFish.AddComponent<Ef_ObjectTrun>().Speed = AngSpeed;
            // 延迟生成下一条鱼
            yield return new WaitForSeconds(SameFishCreateDelay);
        }
    }
}
