// Stand-in for the Windows shell's COM library (Shell32: Shell, IShellDispatch, Folder, FolderItems, FolderItem),
// which this platform lacks: only the members the program calls, over the file system. A folder is a directory;
// an item's name is its file name; the namespace 0 (the desktop) parses full paths.
using System.IO;

namespace Shell32
{
    public interface IShellDispatch
    {
        Folder NameSpace(object dir);
    }

    public class Shell : IShellDispatch
    {
        public Folder NameSpace(object dir)
        {
            return new Folder(dir is int ? string.Empty : dir.ToString());
        }
    }

    public class Folder
    {
        private readonly string path;

        internal Folder(string path)
        {
            this.path = path;
        }

        public FolderItems Items()
        {
            return new FolderItems(this.path);
        }

        public FolderItem ParseName(string name)
        {
            string full = Path.Combine(this.path, name);
            return File.Exists(full) || Directory.Exists(full) ? new FolderItem(full) : null;
        }
    }

    public class FolderItems
    {
        private readonly string path;

        internal FolderItems(string path)
        {
            this.path = path;
        }

        public FolderItem Item(object index)
        {
            return new Folder(this.path).ParseName(index.ToString());
        }
    }

    public class FolderItem
    {
        private readonly string path;

        internal FolderItem(string path)
        {
            this.path = path;
        }

        public string Name
        {
            get
            {
                string name = Path.GetFileName(this.path.TrimEnd(Path.DirectorySeparatorChar));
                return name.Length == 0 ? this.path : name;
            }
        }
    }
}
