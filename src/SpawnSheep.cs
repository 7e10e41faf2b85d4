using UnityEngine;

/// <summary>
/// A spawn point: while the map holds fewer free sheep than GamePlay's cap, a new one appears near it
/// every interval frames.
/// </summary>
public class SpawnSheep : MonoBehaviour
{
    public float range = 5;

    public int interval = 10;

    int timer;

    void Update()
    {
        timer++;
        if (timer > interval && GamePlay.Instance.sheepNum < GamePlay.Instance.maxSheepNum)
        {
            timer = 0;
            // The new sheep counts itself as free in AIMove.Start.
            AIMove sheep = Instantiate(GamePlay.Instance.sheepPrefab);
            sheep.transform.position = transform.position + new Vector3(Random.Range(-range, range), 0, Random.Range(-range, range));
        }
    }
}
