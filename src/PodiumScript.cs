/*
 * Builds the three-place podium and fills in the place the player earned. Start spawns one item
 * per entry in positions, names each by its index and drops it 5 units below its slot. It then
 * schedules ApplyItemsData and a coroutine that raises the items one at a time.
 */
using UnityEngine;
using System.Collections;

public class PodiumScript : MonoBehaviour 
{
    public GameObject podiumItemPrefab;
    /// <summary>
    /// Must hold at least three transforms, one per podium place.
    /// </summary>
    public Transform[] positions;

    internal PodiumPlayerItem[] podiumItemScripts;

	// Use this for initialization
	void Start () 
	{
        podiumItemScripts = new PodiumPlayerItem[3];
        for (int i = 0; i < 3; i++)
        {
           GameObject podiumItemObj = ((GameObject) Instantiate (podiumItemPrefab, positions[i].position, Quaternion.identity));
           podiumItemScripts[i] = podiumItemObj.GetComponent<PodiumPlayerItem>();

           podiumItemScripts [i].transform.parent = transform;
           // Set right after instantiation, before the item's own Start reads its name as an
           // index.
           podiumItemScripts [i].name = i.ToString ();
        }

        for (int i = 0; i < 3; i++)
        {
           podiumItemScripts[i].transform.position -= new Vector3(0, 5f, 0);
        }

        // The 0.1 s delay lets each item's Start write its threshold text first, so SetPlayer's
        // score text is not overwritten.
        Invoke("ApplyItemsData", 0.1f);

        StartCoroutine(ShowPlayers());
	}

    void ApplyItemsData()
    {
        // Places by average score; for example, a score below the gold threshold but at or above
        // silver fills the second item.
        if (ScoreScreen.averageScore >= GameStatsManager.scoreToGetGold)
        {
            podiumItemScripts[0].SetPlayer();
        }
        else if (ScoreScreen.averageScore >= GameStatsManager.scoreToGetSilver)
        {
            podiumItemScripts[1].SetPlayer();
        }
        else
        {
            podiumItemScripts[2].SetPlayer();
        }
    }

    IEnumerator ShowPlayers()
    {
        // After 1 s the items rise 5 units over 0.5 s, each starting as the previous one ends,
        // back to their slots.
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < 3; i++)
        {
            SoundFxManager.instance.whopSound.Play();
            iTween.MoveBy(podiumItemScripts[i].gameObject, new Vector3(0, 5f, 0), 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
