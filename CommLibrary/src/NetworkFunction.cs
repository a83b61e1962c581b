using System;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;  //Ping

namespace CommLibrary
{
    public class NetworkFunction
    {

        /// <summary>
        /// //Method Name: TCPing(string s_ip) 
        /// //Description: 測試IP位置是否可Ping
        /// //Version: 1.0.1
        /// </summary>
        /// <param name="s_ip">IP Address</param>
        /// <returns></returns>
        public static bool TCPing(string s_ip)
        {
            try
            {
                // Reachability is judged by one echo with a 2000 ms timeout; any exception, such
                // as an unresolvable host, returns false.
                Ping p = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;

                string data = "TestPingStatusByIP";
                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
                int timeout = 2000;

                PingReply reply = p.Send(s_ip, timeout, buffer, options);

                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Method Name: TCPing(string url, int port, int timeout_secs) 
        /// Description: 測試IP位置的port是否可連線
        /// Version: 1.0.1
        /// </summary>
        /// <param name="url">ipat</param>
        /// <param name="port">port</param>
        /// <param name="timeout_secs">timeout_secs</param>
        /// <returns></returns>
        public static bool TCPing(string url,int port ,int timeout_secs)
        {
            bool connected = false;
            TcpClient client = new TcpClient();
            // The connect runs asynchronously so the wait below can bound it; timeout_secs is in
            // seconds and is multiplied to milliseconds.
            IAsyncResult iar = client.BeginConnect(url, port, null, null);
            iar.AsyncWaitHandle.WaitOne(timeout_secs * 1000, true);
            // Completion alone is not success, since a refused connection also completes, so
            // Connected is checked separately.
            if (!iar.IsCompleted)
            {
                connected = false;
            }
            else if (client.Connected)
            {
                connected = true;
            }
            else
            {
                connected = false;
            }
            client.Close();
            return connected;
        }
        public static bool IsIPv4(string value)
        {
            IPAddress IP; // Variable to hold the results
            // Only strings that parse as an address and belong to the InterNetwork family count as
            // IPv4.
            if (IPAddress.TryParse(value, out IP))
            {
                // Check that we have an IPv4 address vs. an IPv6 address
                if (IP.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Method Name: GetIP
        /// Description: 取得本機IP
        /// Version: 1.0.1
        /// </summary>
        /// <param name="s_filter">IP開頭字串，例如 192.168. </param>
        /// <returns></returns>
        public static string GetIP(string s_filter)
        {
            string hostName = Dns.GetHostName(); //取得自己裝置端所在之區域網路名稱
            string str = "";
            //依 host列舉IP 
            IPHostEntry Local_IP = Dns.GetHostEntry(hostName);
            foreach (IPAddress obj in Local_IP.AddressList)
            {
                if (obj.ToString().IndexOf(s_filter) == 0) str = str + obj.ToString() + ";";
            }

            // Matching addresses are joined with ';' and the trailing separator is removed; no
            // match gives an empty string.
            if (str.Length > 0) str = str.Substring(0, str.Length - 1);
            return str;
        }

        

    }
   
}
