// Stand-in for the update server at www.todo-tool.example, which can't be had. It answers any
// GET with the update file given on its command line (the XML that AnyUtilsLib's UpdateChecker
// reads); the program reaches it through http_proxy=http://127.0.0.1:PORT.
// Usage: mono UpdateServer.exe update.xml [port, default 8080]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer {
    public static class Program {
        static void Main(string[] args) {
            Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
            Console.WriteLine("Serving " + args[0] + "; Ctrl+C stops it.");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0 for a free one) on a background thread.
        /// </summary>
        public static TcpListener Start(string file, int port) {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(() => Serve(listener, file));
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Serve(TcpListener listener, string file) {
            try {
                while ( true ) {
                    using ( TcpClient client = listener.AcceptTcpClient() ) {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        while ( !string.IsNullOrEmpty(reader.ReadLine()) ) { }
                        byte[] body = File.ReadAllBytes(file);
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\n"
                            + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
            catch ( SocketException ) {
                // The listener was stopped.
            }
            catch ( ObjectDisposedException ) {
            }
        }
    }
}
