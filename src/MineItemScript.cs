/*
 * Manages one mine on a row/col grid. onSpawn places the mine and shows it. Either recycle path
 * hides it, waits, reports its grid cell through OnMineRecycled and then calls Recycle. The full
 * recycle plays particles and waits 1.5 seconds; the simple one skips hiding and particles and
 * waits zero seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MineItemScript : MonoBehaviour
{

    public static event Action<int, int> OnMineRecycled;

    public ParticleEmitter particles;

    int row, col;
    float damage;
    /// <summary>
    /// Delay read by disableItem; each recycle method sets it before starting the coroutine, so it
    /// must be set first.
    /// </summary>
    float recycleWait;
    public Renderer[] renderers;

    public void onSpawn(int pRow, int pCol, float pDamage, Vector3 pos)
    {
        transform.position = pos;
        row = pRow;
        col = pCol;

        damage = pDamage;
        name = "Mine";
        // The object's own renderer stays off; only the renderers in the array draw the mine.
        renderer.enabled = false;
        foreach (Renderer r in renderers)
        {
            r.enabled = true;
        }
        collider.enabled = true;
    }

    public void onRecycle()
    {
        renderer.enabled = false;
        foreach (Renderer r in renderers)
        {
            r.enabled = false;
        }
        collider.enabled = false;
        particles.emit = true;
        recycleWait = 1.5f;
        StartCoroutine("disableItem");
    }

    public void onSimpleRecycle()
    {
        recycleWait = 0.0f;
        StartCoroutine("disableItem");
    }

    IEnumerator disableItem()
    {
        yield return new WaitForSeconds(recycleWait);
        if (OnMineRecycled != null)
        {
            OnMineRecycled(row, col);
        }

        particles.emit = false;
        this.Recycle<MineItemScript>();
    }

    public float Damage
    {
        get
        {
            return damage;
        }
        set
        {
            damage = value;
        }
    }
}
