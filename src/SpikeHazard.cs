/*
 * On a physics collision, an object named "player" triggers death and the retry menu, and an
 * object named "boss1" receives a hit.
 */
using System;
using UnityEngine;

[Serializable]
public class SpikeHazard : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision theCollision)
    {
        // The name comparison is exact and case-sensitive.
        if (theCollision.gameObject.name == "player")
        {
            GameObject.Find("level").SendMessage("Die");
            GameObject.Find("GuiEmpty").SendMessage("retryMenu");
        }
        if (theCollision.gameObject.name == "boss1")
        {
            GameObject.Find("boss1").SendMessage("hit");
        }
    }
}
