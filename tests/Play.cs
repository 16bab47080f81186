/*
 * Drives the example's scenes through the stand-in engine for the tests: every test starts from
 * the game's first state (its static fields as they were before anything ran), presses keys frame
 * by frame, and fails if a script threw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    static Dictionary<FieldInfo, object> initialState;

    protected Play()
    {
        if (initialState == null)
        {
            Scenes.Register();
            initialState = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Movements).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
                    {
                        initialState[field] = Copy(field.GetValue(null));
                    }
                }
            }
        }
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> pair in initialState)
        {
            pair.Key.SetValue(null, Copy(pair.Value));
        }
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.exceptions);
    }

    static object Copy(object value)
    {
        return value is ICollection && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.RunFrame(new KeyCode[0]);
    }

    /// <summary>Holds the keys for the frames, then releases them for one frame.</summary>
    protected static void Hold(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(keys);
        }
        Engine.RunFrame(new KeyCode[0]);
    }

    protected static void Press(params KeyCode[] keys)
    {
        Hold(1, keys);
    }

    protected static void Wait(int frames)
    {
        Hold(frames - 1);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static Vector3 Hero => Find("Player").transform.position;

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>A side-view room whose spawn dialogues were already seen, the hero at that position.</summary>
    protected static void Room(string scene, float x, float y)
    {
        DialogueManager.deactivatedDialogues.AddRange(new[] { "Introduction", "Go To Rich-District" });
        Movements.startingPos = new Vector3(x, y, 0);
        Load(scene);
    }

    /// <summary>Starts the glass-blower's fight from the cave, the hero facing left.</summary>
    protected static void Fight()
    {
        Room("Cave", 6.6f, 0.32f);
        Hold(2, KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Assert.Equal("Fight", Scene);
    }

    /// <summary>The current hero opens the attack list and takes the entry that many rows down.</summary>
    protected static void Choose(int rowsDown)
    {
        Press(KeyCode.Return);
        for (int i = 0; i < rowsDown; i++)
        {
            Press(KeyCode.DownArrow);
        }
        Press(KeyCode.Return);
    }
}
