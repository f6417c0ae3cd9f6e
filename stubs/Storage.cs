// 代替実装（スタブ）: XNA 3.1 の Microsoft.Xna.Framework.Storage（StorageDevice / StorageContainer）
// Small working replacement: a container is a folder under the user's local application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// 保存先のルートフォルダ
        /// </summary>
        static string Root
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SavedGames"); }
        }

        /// <summary>
        /// フォルダが作れる間は接続中
        /// </summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    // Unlike XNA, reading IsConnected creates the root folder, and it reports
                    // false only when that creation throws an I/O or access error.
                    Directory.CreateDirectory(Root);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(System.IO.Path.Combine(Root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        public StorageContainer(string path)
        {
            Directory.CreateDirectory(path);
            Path = path;
        }

        public void Dispose()
        {
        }
    }
}
