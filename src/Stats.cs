/*
 * Holds run-wide counters in static fields, so every script reads and writes one shared copy;
 * Awake resets them each time this component loads.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    public static float score;
    public static float extraPower;
    /// <summary>
    /// EventManager fails the run when this reaches exactly 80 and ends or advances the level at 0.
    /// </summary>
    public static float atomCount;
    public static int level;
    
    //competitive
    public static int electronsFired;
    public static int protonsFired;
    public static int secondaryFired;//neutrons
    public static int targetHit;
    public static int atomsMerged;
    public static int specialMolecules;
    public static int levelsCleared;
    
    // initialize
    void Awake()
    {
        // A run starts with 1000 points, not zero.
        score = 1000;
        extraPower = 0;
        atomCount = 0;
        
        //competitive
        electronsFired = 0;
        protonsFired = 0;
        secondaryFired = 0;
        targetHit = 0;
        atomsMerged = 0;
        specialMolecules = 0;
        levelsCleared = 0;
    }
}
