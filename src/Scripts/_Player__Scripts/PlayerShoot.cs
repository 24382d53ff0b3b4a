/*
 * Fires physics bullets from a spawn point along the camera's aim in one of three fire modes, and
 * colors a UI image by cooldown. Each shot records lastShotTime, which gates the next shot and
 * sets the indicator color. Burst mode runs a coroutine that fires several bullets spaced by
 * burstCooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum FireMode {
    Semi,
    Auto,
    Burst
}
public class PlayerShoot : MonoBehaviour
{
    // Assign in Inspector
    public Rigidbody bulletFab;
    public Transform spawn;
    public Transform camera;
    public float projSpeed = 20f;
    // Set Default FireMode (can be changed in Inspector)
    public FireMode fireMode;
    public int burstCount = 3;
    public float burstCooldown = 0.05f;
    public float cd = 0.05f;
    public Image cdIndicator;
    private float lastShotTime;
    private bool bursting;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }   

    // Update is called once per frame
    void Update()
    {
        // Pressing Y cycles Semi to Auto to Burst and back; Semi fires once per press, while Auto
        // fires as long as the button is held.
        switch(fireMode) {
            case FireMode.Semi:
                if(Input.GetButtonDown("Fire1") && Time.time >= lastShotTime + cd) {
                    spawnBullet();
                }
                if(Input.GetKeyDown(KeyCode.Y)) {
                    fireMode = FireMode.Auto;
                }
                break;
            case FireMode.Auto:
                if(Input.GetButton("Fire1") && Time.time >= lastShotTime + cd) {
                    spawnBullet();
                }
                if(Input.GetKeyDown(KeyCode.Y)) {
                    fireMode = FireMode.Burst;
                }
                break;
            case FireMode.Burst:
                // The bursting flag stops a second coroutine from starting. Each bullet resets
                // lastShotTime, so the next burst waits cd after the last bullet. With the
                // defaults, that is three shots 0.05 s apart.
                if(Input.GetButton("Fire1") && !bursting && Time.time >= (lastShotTime + cd)) {
                    StartCoroutine(FireBurst());
                }
                if(Input.GetKeyDown(KeyCode.Y)) {
                    fireMode = FireMode.Semi;
                }
                break;
        }
        
        // Green means ready and red means cooling down; the color checks skip assigning a color
        // the image already has.
        if(Time.time >= lastShotTime + cd && cdIndicator.color != Color.green) {
            cdIndicator.color = Color.green;
        } else if (Time.time < lastShotTime + cd && cdIndicator.color != Color.red) {
            cdIndicator.color = Color.red;
        }
        
        
        
    }

    void spawnBullet() {
        Rigidbody bullet;
        bullet = Instantiate(bulletFab, spawn.position, camera.rotation);
        bullet.AddForce(bullet.transform.forward * projSpeed, ForceMode.Impulse);
        // Each bullet is destroyed 15 seconds after it spawns.
        Destroy(bullet.gameObject, 15);
        lastShotTime = Time.time;
    }
    IEnumerator FireBurst() {
        bursting = true;
        for(int i = 0; i < burstCount; i++) {
            spawnBullet();
            yield return new WaitForSeconds(burstCooldown);
        }
        bursting = false;
    }
}
