/*
 * Acts as a shrinking health bar. Each reduceHealth call narrows this object's x scale by a fixed
 * step, subtracts gunPower from an integer health, and shows the "HealthBar" and "Health" sprites.
 * A coroutine hides those sprites again one second later.
 */
using UnityEngine;
using System.Collections;

public class DinoHealth : MonoBehaviour
{
    /// <summary>
    /// Lowered by gunPower on each hit with no lower bound, so it can go below zero.
    /// </summary>
    public int health = 1;
    public float xAxis;
    float localX;
    Camera mainCamera;
    float camX;
    /// <summary>
    /// The width lost per hit is fixed and does not depend on gunPower.
    /// </summary>
    float healthDecVal = 0.2f;
    // Use this for initialization
    void Start()
    {
        mainCamera = GameObject.Find("MainCamera").camera;
        camX = mainCamera.transform.localEulerAngles.y;
        localX = transform.localEulerAngles.y;
    }


    public void reduceHealth(int gunPower)
    {
        GameObject.Find("HealthBar").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Health").GetComponent<SpriteRenderer>().enabled = true;
        // The width never goes negative. From scale 1, hits leave about 0.8, 0.6, 0.4 and 0.2; the
        // next hit fails the greater-than-zero test and clamps the width to 0.
        if (transform.localScale.x - healthDecVal > 0)
        {
            transform.localScale -= Vector3.right * healthDecVal;
        }
        else
        {
            print("in else");
            transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
        }
        health -= gunPower;
        StartCoroutine(hideHealth());
    }

    /// <summary>
    /// Each hit starts its own coroutine, so the first hit's coroutine can hide the sprites one
    /// second later even if more hits followed.
    /// </summary>
    IEnumerator hideHealth()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("HealthBar").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Health").GetComponent<SpriteRenderer>().enabled = false;
    }



}
