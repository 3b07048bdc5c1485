/*
 * Serializable container of settings and progress: load destination, current character, invert and
 * vegan flags, dialogue variables, damage values, volumes and hitstop options.
 */
using System.Collections.Generic;
using UnityEngine;
using Yarn;

[System.Serializable]
public class GameData
{
    public int loadDestination = 0;
    
    // 0, 2, 1, 5, 3
    public int currentCharacter;

    public bool yInvert;

    public bool vegan;

    /// <summary>
    /// Dialogue variables are stored by name as Yarn Value entries; the dictionary starts empty,
    /// not null.
    /// </summary>
    public Dictionary<string, Value> dialogVars = new Dictionary<string, Value>();

    // 0 = smol
    // 1 = time
    // 2 = rest
    // 3 = counter
    public int[,] damageVals = new int[4, 3];

    // 0-1 volume for each
    public float musicVolume = 1f;
    public float masterVolume = 1f;

    // hitstop options
    public int hitstopFrames = 8;
    public float hitstopIntensity = 1f;

    private void OnEnable()
    {
        
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
