/*
 * Static helpers shared across the game: a ten-line on-screen debug console, random selection from
 * a list, music switching that avoids restarting the current track, and a dictionary counter. The
 * console shows text only after setDebugText has found a tk2dTextMesh and only while DEBUG is
 * true. logDebug then shifts older lines down in consoleLog and redraws all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BunnyBonker;


public class MyTools
{
    private static tk2dTextMesh textMesh;
    public static bool DEBUG = false;
    private static bool hasTextMesh = false;
    /// <summary>
    /// The newest message sits at index 0; unused slots are null and add nothing when concatenated.
    /// </summary>
    private static string[] consoleLog = new string[10];
    public static void printVectors3(Vector3[] points)
    {
        int i = 0;
        foreach (Vector3 v3 in points)
        {
            Debug.Log("node " + i + " v3 " + v3.ToString());
            i++;
        }
    }

    public static string getRandomKey(List<string> keyList)
    {
        if (keyList.Count < 1)
        {
            return string.Empty;
        }
        string key;
        if (keyList.Count == 1)
        {
            key = keyList[0];
        }
        else
        {
            // The integer maximum is exclusive, so every index from 0 to Count-1 can be picked.
            int key_index = UnityEngine.Random.Range(0, keyList.Count);
            key = keyList[key_index];
        }

        return key;
    }

    public static void playMusic(MusicNames music)
    {
        if (music == MusicNames.None)
        {
            return;
        }
        string audioId = SoundData.getMusicName(music);
        if (string.IsNullOrEmpty(audioId))
        {
            return;
        }
        AudioObject currentMusic = AudioController.GetCurrentMusic();
        if (currentMusic != null)
        {
            string currentMusicAudioId = currentMusic.audioID;
            // Returning when the same track is already current keeps it from restarting.
            if (currentMusicAudioId.Equals(audioId))
            {
                return;
            }
        }

        AudioController.PlayMusic(audioId);
    }

    public static void IncrementCount<T>(Dictionary<T, int> someDictionary, T id)
    {
        if (someDictionary == null)
        {
            return;
        }
        if (!someDictionary.ContainsKey(id))
        {
            // A missing key starts at 0, so its first increment stores 1.
            someDictionary[id] = 0;
        }

        ++someDictionary[id];
    }

    public static bool setDebugText(GameObject gameObject)
    {
        // A null argument keeps any text mesh set earlier and only reports whether one exists.
        if (gameObject != null)
        {
            textMesh = gameObject.GetComponent<tk2dTextMesh>();
        }
        if (textMesh == null)
        {
            hasTextMesh = false;
            return false;
        }
        hasTextMesh = true;
        return true;
    }

    public static void logDebug(string msg)
    {
        logDebug(msg, false);
    }
    public static void logDebug(string msg, bool logToConsole)
    {
        if (!DEBUG)
        {
            return;
        }
        if (logToConsole)
        {
            Debug.Log(msg);
        }
        if (!hasTextMesh)
        {
            return;
        }
        
        MoveWithinArray(consoleLog);
        consoleLog[0] = msg + "\n";
        string copyStr = string.Empty;
        foreach(string str in consoleLog)
        {
            copyStr += str;
        }

        textMesh.text = copyStr;
        textMesh.Commit();
    }

    public static void MoveWithinArray(System.Array array) 
    {
        // Array.Copy handles the overlap as if through a temporary copy, so entries 0 to 8 move to
        // 1 to 9 and the oldest is dropped. The count of 9 matches consoleLog's length of 10.
        System.Array.Copy(array, 0, array, 1, 9);
    }
    
    
}
