/*
 * Asset holding an icon, titles, a maximum icon width and sections, each with a heading, text,
 * link text and URL.
 */
using UnityEngine;

public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public string titlesub;

    public Section[] sections;

    public bool loadedLayout;
    public float iconMaxWidth = 128f;

    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
