/*
 * Plays the host's part: starts the scene named by the first argument (default Introduction), sets
 * the language from the second, then reads key lines from standard input, runs the frames and
 * prints what the screen shows and what changed. A line holds KeyCode names, an optional wheel=V
 * and an optional xN (hold for N frames); "-" or an empty line holds nothing; after each line one
 * frame passes with nothing held; "#" starts a comment; "?" prints every active object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static readonly Dictionary<GameObject, bool> actives = new Dictionary<GameObject, bool>();
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();
    static readonly Dictionary<Image, Sprite> images = new Dictionary<Image, Sprite>();
    static readonly List<string> changes = new List<string>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 1)
        {
            Settings.language = args[1];
        }
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Introduction");
        Frame(new KeyCode[0], 0);
        Print();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string content = line.Split('#')[0].Trim();
            if (content == "" && line.Trim() != "")
            {
                continue;
            }
            if (content == "?")
            {
                Dump();
                continue;
            }
            List<KeyCode> keys = new List<KeyCode>();
            float wheel = 0;
            int count = 1;
            foreach (string token in content.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (token.StartsWith("wheel="))
                {
                    wheel = float.Parse(token.Substring(6), CultureInfo.InvariantCulture);
                }
                else if (token.StartsWith("x") && int.TryParse(token.Substring(1), out int n))
                {
                    count = n;
                }
                else if (Enum.TryParse(token, out KeyCode key))
                {
                    keys.Add(key);
                }
                else if (token != "-")
                {
                    Console.WriteLine("unknown key: " + token);
                }
            }
            Console.WriteLine("> " + content);
            for (int i = 0; i < count; i++)
            {
                Frame(keys, wheel);
            }
            Frame(new KeyCode[0], 0);
            Print();
        }
    }

    /// <summary>
    /// Runs one frame, then notes the Debug.Log lines and what changed on screen.
    /// </summary>
    static void Frame(IEnumerable<KeyCode> keys, float wheel)
    {
        TextWriter output = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Engine.RunFrame(keys, wheel);
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
        finally
        {
            Console.SetOut(output);
        }
        string at = "  " + Engine.frameCount.ToString().PadLeft(5) + "  ";
        foreach (string logLine in log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries))
        {
            changes.Add(at + "log: " + logLine);
        }

        foreach (GameObject gameObject in Engine.sceneObjects)
        {
            if (actives.TryGetValue(gameObject, out bool wasActive) && wasActive != gameObject.activeSelf)
            {
                changes.Add(at + (gameObject.activeSelf ? "on: " : "off: ") + gameObject.name);
            }
            actives[gameObject] = gameObject.activeSelf;

            Text text = gameObject.GetComponent<Text>();
            if (text != null && (texts.TryGetValue(text, out string oldText) ? oldText != text.text : text.text != ""))
            {
                changes.Add(at + "text " + gameObject.name + ": " + Line(text.text) + (text.fontStyle == FontStyle.Italic ? "  (italic)" : ""));
            }
            if (text != null)
            {
                texts[text] = text.text;
            }

            Image image = gameObject.GetComponent<Image>();
            if (image != null && (images.TryGetValue(image, out Sprite oldSprite) ? oldSprite != image.sprite : image.sprite != null))
            {
                changes.Add(at + "image " + gameObject.name + ": " + (image.sprite != null ? image.sprite.name : "(none)"));
            }
            if (image != null)
            {
                images[image] = image.sprite;
            }
        }
    }

    static string Line(string text)
    {
        return text.Replace("\n", "\\n");
    }

    static void Print()
    {
        GameObject player = GameObject.Find("Player");
        Console.WriteLine("frame " + Engine.frameCount + "  " + SceneManager.GetActiveScene().name + (player != null ? "  hero " + player.transform.position : ""));
        foreach (string change in changes)
        {
            Console.WriteLine(change);
        }
        changes.Clear();
    }

    /// <summary>
    /// Every active object: name, position, sprite and alpha, text, camera size, true animator bools.
    /// </summary>
    static void Dump()
    {
        foreach (GameObject gameObject in Engine.sceneObjects)
        {
            if (!gameObject.activeInHierarchy)
            {
                continue;
            }
            string line = "  " + gameObject.name + " " + gameObject.transform.position;
            SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                line += " sprite=" + (renderer.sprite != null ? renderer.sprite.name : "(none)") + " alpha=" + renderer.color.a.ToString("F2", CultureInfo.InvariantCulture) + (renderer.flipX ? " flipX" : "");
            }
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
            {
                line += " text=\"" + Line(text.text) + "\"";
            }
            Camera camera = gameObject.GetComponent<Camera>();
            if (camera != null)
            {
                line += " size=" + camera.orthographicSize.ToString("F2", CultureInfo.InvariantCulture);
            }
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                line += " bools=[" + string.Join(",", animator.TrueBools()) + "]";
            }
            Console.WriteLine(line);
        }
    }
}
