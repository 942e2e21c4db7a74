using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Constant
{
    public static class Log
    {
        /// <summary>Appends a line to the file beside the program, after the time when withTime is set.</summary>
        public static void Write(string message, bool withTime, string fileName)
        {
            string line = withTime ? string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} {1}", DateTime.Now, message) : message;
            File.AppendAllText(Path.Combine(Application.StartupPath, fileName), line + Environment.NewLine);
        }
    }

    public static class Encryptions
    {
        /// <summary>DES (CBC, PKCS7) of the UTF-8 text, with the key's first 8 bytes as key and IV; Base64.</summary>
        public static string EncryptDES(string text, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key).Take(8).ToArray();
            using (DES des = DES.Create())
            using (ICryptoTransform encryptor = des.CreateEncryptor(keyBytes, keyBytes))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The image at path (such as Image\save.png) beside the program where one stands there, so a
        /// skin can replace it; the built-in image otherwise.
        /// </summary>
        public static Image GetResources(Image builtIn, string path)
        {
            if (string.IsNullOrEmpty(path))
                return builtIn;
            string file = Path.Combine(Application.StartupPath, path.Replace('\\', Path.DirectorySeparatorChar));
            return File.Exists(file) ? Image.FromFile(file) : builtIn;
        }
    }

    public static class Localizations
    {
        /// <summary>The program's strings in its language, by key.</summary>
        public static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();

        /// <summary>Gives each key of a control's localization the program's string for it, where it has one.</summary>
        public static void Update(Dictionary<string, string> localization)
        {
            foreach (string key in localization.Keys.ToList())
            {
                string text;
                if (Strings.TryGetValue(key, out text))
                    localization[key] = text;
            }
        }
    }
}
