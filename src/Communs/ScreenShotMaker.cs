using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Communs
{
    /// <summary>
    /// Captures the screen into a texture. Dispose destroys that texture, and it also resets
    /// isDone.
    /// </summary>
    public class ScreenShotMaker : IDisposable
    {

        private Texture2D image;

        public bool isDone = false;
        
        public void Dispose()
        {
            UnityEngine.Object.DestroyObject(image);
            isDone = false;
        }
        
        /// <summary>
        /// Must be run as a coroutine. Callers poll isDone, which becomes true once the frame has
        /// been read.
        /// </summary>
        public IEnumerator screenshot() {

            isDone = false;
             
            // We should only read the screen buffer after rendering is complete
            yield return new WaitForEndOfFrame();

            // Create a texture the size of the screen, RGB24 format
            int width = Screen.width;
            int height = Screen.height;
            // RGB24 stores 3 bytes per pixel with no alpha, so 1080x1920 takes 6,220,800 bytes.
            Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
            // Read screen contents into the texture
            tex.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0 );
            // Uploads the pixels so the texture can be drawn on screen.
            tex.Apply();

            // The texture of an earlier capture is replaced, so it is destroyed.
            UnityEngine.Object.DestroyObject(image);
            image = tex;
            isDone = true;

            yield return null;
        }

        public Texture2D getImage()
        {
            return image;
        }

        /// <summary>
        /// Call only after isDone is true, because image is null before the first capture. Quality
        /// runs from 0 to 100, and an existing file at path is overwritten.
        /// </summary>
        public void save(string path)
        {
            var bytes =  image.EncodeToJPG(75);
            File.WriteAllBytes(path, bytes);
        }

    }
}
