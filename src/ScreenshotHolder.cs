using UnityEngine;
using System.IO;

/// <summary>
/// Shows a saved screenshot.png from persistent storage on this object's sprite, if one exists.
/// </summary>
public class ScreenshotHolder : MonoBehaviour
{

    public string[] files;
    public GameObject canvas;
    void Start()
    {
        // The search pattern is an exact file name, so the array holds zero or one path.
        files = Directory.GetFiles(Application.persistentDataPath, "screenshot.png");

        // No saved screenshot leaves the existing sprite untouched.
        if (files.Length > 0)
        {
            GetPicAndShow();
        }
    }

    private void GetPicAndShow()
    {
        var path = files[0];
        var tex = GetScreenshotImage(path);
        // Pivot at the centre; the rect covers the whole loaded image.
        Sprite newSprit = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        transform.GetComponent<SpriteRenderer>().sprite = newSprit;
    }

    private Texture2D GetScreenshotImage(string filePath)
    {
        Texture2D texture = null;

        //if the file is actually there
        if (File.Exists(filePath))
        {
            // Create a texture. Texture size does not matter, since LoadImage will replace with with incoming image size.
            var fileData = File.ReadAllBytes(filePath);
            // The 2x2 size is a placeholder; LoadImage resizes to the file's dimensions. Returns
            // null if the file vanished after the directory scan.
            texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            texture.LoadImage(fileData);
        }
        return texture;
    }
}
