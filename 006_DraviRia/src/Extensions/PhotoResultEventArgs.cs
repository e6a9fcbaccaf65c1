/*
 * Carries the result of a photo capture. The parameterless constructor marks failure, with Success
 * false, a null Image and zero sizes. The three-argument constructor marks success and stores the
 * image bytes and dimensions.
 */
using System;

namespace DraviRia.Extensions
{
    public class PhotoResultEventArgs : EventArgs
    {
        public PhotoResultEventArgs()
        {
            this.Success = false;
        }

        public PhotoResultEventArgs(byte[] image, int width, int height)
        {
            this.Success = true;
            this.Image = image;
            this.Width = width;
            this.Height = height;
        }

        public byte[] Image { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public bool Success { get; private set; }
    }
}
