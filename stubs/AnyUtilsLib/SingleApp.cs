// Stand-in for SingleApp of the maker's utility library (AnyUtilsLib), which is not served.
// The first process holds a lock on a file that a second process can't take; a second process
// appends a byte to that file, and the first one, which polls it, hands message 37269 to the
// window whose handle it stored.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AnyUtilsLib {
    /// <summary>
    /// Lets only one process of a program run, and lets a later one call the first one.
    /// </summary>
    public class SingleApp {
        /// <summary>
        /// The message that the stored window receives when a later process starts.
        /// </summary>
        public const int WM_CALLBACK = 37269;

        readonly string file;
        readonly FileStream stream;
        readonly bool isFirstInstance;
        Timer timer;
        long seenLength;

        public SingleApp(string mutexName, string file) {
            // A named Mutex is not shared between processes under Mono, so the name is not used;
            // a lock on the file is.
            this.file = file;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try {
                stream.Lock(0, 1);
                isFirstInstance = true;
                seenLength = stream.Length;
            }
            catch ( IOException ) {
                stream.Close();
                isFirstInstance = false;
            }
        }

        public bool IsFirstInstance {
            get { return isFirstInstance; }
        }

        /// <summary>
        /// Tells the first process that another one was started.
        /// </summary>
        public void InformFirstInstance() {
            using ( FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.ReadWrite) ) {
                fs.WriteByte(1);
            }
        }

        /// <summary>
        /// Stores the window that receives the message of a later process. Call it on the thread
        /// of that window.
        /// </summary>
        public void StoreCallbackHandle(IntPtr handle) {
            Control control = Control.FromHandle(handle);
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc",
                BindingFlags.Instance | BindingFlags.NonPublic, null,
                new Type[] { typeof(Message).MakeByRefType() }, null);
            timer = new Timer();
            timer.Interval = 500;
            timer.Tick += delegate {
                long length = new FileInfo(file).Length;
                if ( length == seenLength )
                    return;
                seenLength = length;
                wndProc.Invoke(control, new object[] { Message.Create(handle, WM_CALLBACK, IntPtr.Zero, IntPtr.Zero) });
            };
            timer.Start();
        }
    }
}
