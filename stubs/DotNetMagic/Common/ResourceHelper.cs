// Stand-in for Crownwood.DotNetMagic.Common.ResourceHelper: loads an image embedded in a named assembly.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Crownwood.DotNetMagic.Common
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Loads the image resource from the assembly of that name and makes the colour of the
        /// pixel at transparentPixel transparent.
        /// </summary>
        public static Bitmap LoadBitmap(string assemblyName, string imageName, Point transparentPixel)
        {
            Assembly assembly = null;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (loaded.GetName().Name == assemblyName)
                {
                    assembly = loaded;
                    break;
                }
            }
            if (assembly == null)
                assembly = Assembly.Load(assemblyName);

            using (Stream stream = assembly.GetManifestResourceStream(imageName))
            {
                if (stream == null)
                    throw new ArgumentException("No resource " + imageName + " in " + assemblyName);
                Bitmap bitmap;
                using (Image image = Image.FromStream(stream))
                    bitmap = new Bitmap(image);
                bitmap.MakeTransparent(bitmap.GetPixel(transparentPixel.X, transparentPixel.Y));
                return bitmap;
            }
        }
    }
}
