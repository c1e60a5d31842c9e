using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns pooled pipes at spawnPos in a repeating chain while creation is enabled.
/// </summary>
public class SpawnPipe : MonoBehaviour
{
    public Vector2 spawnPos;
    public Pipe pipePrefab;

    bool canCreate;

    void Start()
    {
        // The pool has to exist before the first Spawn call.
        pipePrefab.CreatePool();
    }

    public void Create(bool enable)
    {   
        // Started by name like the rest of the chain, so the string-based StopCoroutine ends it
        // whichever link is waiting.
        canCreate = enable;
        if (enable) StartCoroutine("CreatePipe");
        else StopCoroutine("CreatePipe");
    }

    IEnumerator CreatePipe()
    {
        if (canCreate) {
        pipePrefab.Spawn(spawnPos, Quaternion.identity);
        
        float rate = GameManager.ins().getPipeDistance();
        float time = rate/GameManager.ins().pipeMoveSpeed;
            // Waits as long as the pipes take to cover the pipe distance. The time value is only
            // passed as an argument the coroutine ignores.
            yield return new WaitForSeconds(time);
            StartCoroutine("CreatePipe",time);
        }
    }

    public void RecycleAllPipes() {
        pipePrefab.RecycleAll();
    }
}
