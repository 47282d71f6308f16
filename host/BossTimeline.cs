// Stands in for the Timeline of a boss room: in Unity a Timeline in the scene calls the room's
// BattleStart (and plays its effects) as the player walks in. Here a trigger at the room's entrance
// sends those messages each time the Player enters it; BattleStart itself ignores a fight already
// under way.
using UnityEngine;

namespace GameHost
{
    public class BossTimeline : MonoBehaviour
    {
        public GameObject[] mTargets;
        public string[] mMessages;

        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.tag != "Player") return;
            for (int i = 0; i < mTargets.Length; i++) mTargets[i].SendMessage(mMessages[i]);
        }
    }
}
