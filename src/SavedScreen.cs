using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavedScreen : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(UploadPNG());
    }

    IEnumerator UploadPNG()
    {
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        byte[] bytes = tex.EncodeToPNG();
        Object.Destroy(tex);
        // For testing purposes, also write to a file in the project folder
#if UNITY_EDITOR
        System.IO.File.WriteAllBytes(Application.dataPath + "/onPcSavedScreen.png", bytes);
#endif
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/onMobileSavedScreen.png", bytes);
    }
}
