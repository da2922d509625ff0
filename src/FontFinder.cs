/*
 * A singleton that, on Awake, loads a font asset from Resources into chinaFontTTF and then calls
 * FindAllFonts.
 */
using UnityEngine;

public class FontFinder : MonoBehaviourSingleton<FontFinder>
{
    //http://forum.unity3d.com/threads/113653-Help-With-Unity-3D-and-Wingdings/page2
    public Font chinaFontTTF;
    void Awake()
    {
        chinaFontTTF = (Font)Resources.Load("wts11");
        FindAllFonts();
    }

    public void FindAllFonts()
    {
    }

    public void RestorePixelFonts()
    {
    }

    public void SetChinaStyleFonts()
    {
    }
}
