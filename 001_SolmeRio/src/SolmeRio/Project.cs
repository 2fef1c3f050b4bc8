/*
 * Loads a project's XML node tree, keeps only nodes whose directories exist, and gathers the
 * network-connected ones into a device list. Devices are tracked two ways: WriteToDevice handles
 * messages that report in, and PingDevices polls devices that have been silent for over five
 * minutes. Both paths update each node's LastSeen and LastLost times and append ENTRY elements to
 * an XML log in the node's directory through WriteToLog. After each successful write, WriteToLog
 * notifies a service over one shared TCP channel and rebuilds that channel if anything fails. The
 * device methods act only on nodes that OpenProject has placed in devList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrabeNex.Interfaces;
namespace SolmeRio
{
    class Project
    {
        /// <summary>
        /// Tree nodes whose ConType is "Net", filled while the project loads; WriteToDevice and
        /// PingDevices look only here.
        /// </summary>
        List<Collections.TreeNode<NodeTag>> devList = new List<Collections.TreeNode<NodeTag>>();
        private Collections.TreeNode<NodeTag> root;
        private string rootPath;
        /// <summary>
        /// The factory stays for the object's lifetime so the proxy can be recreated after a fault;
        /// it also serves as the lock object around proxy use.
        /// </summary>
        private System.ServiceModel.ChannelFactory<BrabeNex.Interfaces.IServiceCommunication> pipeFactory;
        private BrabeNex.Interfaces.IServiceCommunication pipeProxy;
        /// <summary>
        /// Creating the channel does not contact the service; the connection is attempted on the
        /// first DataUpdated call.
        /// </summary>
        public Project()
        {
            pipeFactory = new System.ServiceModel.ChannelFactory<BrabeNex.Interfaces.IServiceCommunication>(new System.ServiceModel.NetTcpBinding(), new System.ServiceModel.EndpointAddress("net.tcp://localhost:8523/PipeReverse"));
            pipeProxy = pipeFactory.CreateChannel();
        }

        /// <summary>
        /// Retries opening a file that another handle may hold. With FileShare.None the open throws
        /// IOException while the file is in use, so there are up to 10 attempts 50 ms apart.
        /// Exceptions that are not IOException propagate to the caller.
        /// </summary>
        public static System.IO.FileStream WaitForFile(string fullPath, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
        {
            for (int numTries = 0; numTries < 10; numTries++)
            {
                System.IO.FileStream fs = null;
                try
                {
                    fs = new System.IO.FileStream(fullPath, mode, access, share);
                    // Reading one byte probes that the stream is usable; on an empty file it
                    // returns -1 without throwing, and the seek restores the start position.
                    fs.ReadByte();
                    fs.Seek(0, System.IO.SeekOrigin.Begin);
                    return fs;
                }
                catch (System.IO.IOException)
                {
                    if (fs != null)
                        fs.Close();
                    System.Threading.Thread.Sleep(50);
                }
            }

            // The caller gets null after about half a second of failed attempts and must handle
            // it.
            return null;
        }
        /// <summary>
        /// Every device whose Ip or NetName equals the argument gets the entry, so two matching
        /// nodes both log it; errors are swallowed.
        /// </summary>
        public void WriteToDevice(string ip, string text, string description, string type)
        {
            try
            {
                foreach (Collections.TreeNode<NodeTag> node in devList)
                {
                    if (node.Data.Ip == ip || node.Data.NetName == ip)
                    {
                        // LastLost more than a second after LastSeen means a loss was logged since
                        // the device was last heard, so a recovery entry comes first. Updating
                        // LastSeen next keeps that entry from repeating.
                        if (node.Data.LastLost.Subtract(node.Data.LastSeen).TotalSeconds > 1)
                        {
                            WriteToLog(node, "Łączność odzyskana", "Łączność odzyskana", "Conn");
                        }
                        node.Data.LastSeen = DateTime.Now;
                        WriteToLog(node, text, description,type);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the node's ProjectPath when the entry is written and the service is notified, or
        /// an empty string on any failure.
        /// </summary>
        public string WriteToLog(Collections.TreeNode<NodeTag> node, string text, string description, string type)
        {
            System.IO.FileStream logStream = null;
            try
            {

                logStream = WaitForFile(node.Data.DirectoryPath + @"\navilog.xml", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                System.Xml.XmlDocument logDoc = new System.Xml.XmlDocument();
                // A new or empty log file gets a bare LOG root element so that AddLogEntry has a
                // document element to append to.
                if (logStream.Length == 0)
                    logDoc.LoadXml("<LOG></LOG>");
                else
                    logDoc.Load(logStream);
                AddLogEntry(logDoc, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), text, description, type);
                // The whole document is rewritten from the start of the same locked stream, so no
                // other writer can interleave.
                logStream.Position = 0;
                logDoc.Save(logStream);
                logStream.Close();
                // The flag is false only for a "Conn" entry whose text contains "Brak", that is, a
                // lost-connection event. Callers take turns on the proxy: two first calls at once
                // find the channel still opening, and one of them fails.
                lock (pipeFactory)
                    pipeProxy.DataUpdated(node.Data.ProjectPath,type!="Conn"||!text.Contains("Brak"));
                return node.Data.ProjectPath;
            }
            catch (Exception)
            {
                // Any failure, including a null stream from WaitForFile, an unreadable log or a
                // faulted channel, closes the log and rebuilds the proxy, and the entry is dropped.
                if (logStream != null)
                    logStream.Close();
                lock (pipeFactory)
                {
                    ((System.ServiceModel.ICommunicationObject)pipeProxy).Abort();
                    pipeProxy = pipeFactory.CreateChannel();
                }
                return "";
            }
        }

        /// <summary>
        /// Always returns an empty string; results arrive later in p_PingCompleted.
        /// </summary>
        public string PingDevices()
        {
            DateTime date = DateTime.Now;
            // A device whose ping cannot start, such as an address that does not resolve, is
            // skipped; the others are still pinged.
            foreach (Collections.TreeNode<NodeTag> node in devList)
            {
                try
                {
                    // Only devices silent for more than five minutes are pinged, so a device that
                    // reports through WriteToDevice is never polled.
                    if (date.Subtract(node.Data.LastSeen).TotalMinutes > 5)
                    {
                        System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping();
                        p.PingCompleted+=new System.Net.NetworkInformation.PingCompletedEventHandler(p_PingCompleted);
                        // The 10-second timeout applies per ping, and the tree node rides along as
                        // user state so the callback knows which device answered.
                        p.SendAsync(node.Data.Ip, 10000, node);
                    }
                }
                catch (Exception)
                {
                }
            }
            return "";
        }

        /// <summary>
        /// Runs once per ping and disposes the Ping that raised it. Example: LastSeen 10:00,
        /// LastLost 09:00, and a failed ping at 10:06 logs a loss and sets LastLost to 10:06. A
        /// second failure then finds LastSeen before LastLost and logs nothing. A later success
        /// sees LastLost six minutes after LastSeen, logs recovery, and moves LastSeen forward.
        /// </summary>
        void p_PingCompleted(object sender, System.Net.NetworkInformation.PingCompletedEventArgs e)
        {
            Collections.TreeNode<NodeTag> node = (Collections.TreeNode<NodeTag>)e.UserState;
            ((System.Net.NetworkInformation.Ping)sender).Dispose();
            if (e.Reply != null && e.Reply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                if (node.Data.LastLost.Subtract(node.Data.LastSeen).TotalSeconds > 1)
                {
                    WriteToLog(node, "Łączność odzyskana", "Łączność odzyskana", "Conn");
                }
                node.Data.LastSeen = DateTime.Now;
            }
            else
            {
                // A loss is logged only on the first failure after the device was last seen;
                // setting LastLost suppresses repeats.
                if (node.Data.LastSeen.Subtract(node.Data.LastLost).TotalSeconds > 1)
                {
                    node.Data.LastLost = DateTime.Now;
                    WriteToLog(node, "Brak łącznosci", "Brak łączności", "Conn");
                }
            }
        }

        /// <summary>
        /// Builds one ENTRY element with five attributes and appends it as the last child of the
        /// document element.
        /// </summary>
        private void AddLogEntry(System.Xml.XmlDocument doc, string date, string text, string description, string type)
        {
            System.Xml.XmlNode root = doc.CreateNode(System.Xml.XmlNodeType.Element, "ENTRY", "");
            System.Xml.XmlAttribute attr = doc.CreateAttribute("Date");
            attr.Value = date;
            root.Attributes.Append(attr);
            attr = doc.CreateAttribute("Text");
            attr.Value = text;
            root.Attributes.Append(attr);
            attr = doc.CreateAttribute("Description");
            attr.Value = description;
            root.Attributes.Append(attr);
            attr = doc.CreateAttribute("Type");
            attr.Value = type;
            root.Attributes.Append(attr);
            // Every new entry is marked "1".
            attr = doc.CreateAttribute("New");
            attr.Value = "1";
            root.Attributes.Append(attr);
            doc.DocumentElement.AppendChild(root);
        }
        /// <summary>
        /// Errors are swallowed, and fields set before the failure keep their new values.
        /// </summary>
        public void OpenProject(string path)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.PreserveWhitespace = true;
                doc.Load(path);
                System.Xml.XmlNode xmlRoot = doc.DocumentElement.SelectSingleNode("./Node[@Type='Root']");
                NodeTag newRoot = new NodeTag(xmlRoot, null);
                root = new Collections.TreeNode<NodeTag>(newRoot);
                // For a project file C:\a\b\proj.xml, FilePath becomes C:\a and Name becomes b.
                newRoot.FilePath = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(path));
                string name = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path));
                newRoot.Name = name;
                rootPath = root.Data.FilePath;
                bool deleted = false;
                this.OpenProjectRecursive(root, xmlRoot, ref deleted);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Each child Node element becomes a NodeTag built with its parent's data. A node whose
        /// DirectoryPath does not exist is skipped along with its whole subtree and sets deleted.
        /// An exception stops the remaining siblings at that level only, because each recursive
        /// call has its own handler.
        /// </summary>
        public void OpenProjectRecursive(Collections.TreeNode<NodeTag> node, System.Xml.XmlNode xmlNode, ref bool deleted)
        {
            try
            {
                System.Xml.XmlNodeList nodes = xmlNode.SelectNodes("./Node");
                foreach (System.Xml.XmlNode xNode in nodes)
                {
                    NodeTag newNode = new NodeTag(xNode, node.Data);
                    if (System.IO.Directory.Exists(newNode.DirectoryPath))
                    {
                        var newNodeChild = node.AddChild(newNode);
                        if (newNodeChild.Data.ConType == "Net")
                        {
                            devList.Add(newNodeChild);
                        }
                        this.OpenProjectRecursive(newNodeChild, xNode, ref deleted);
                    }
                    else
                    {
                        deleted = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
namespace BrabeNex.Interfaces
{
    /// <summary>
    /// Service contract whose single operation receives a project path and a flag that is false for
    /// a lost-connection entry.
    /// </summary>
    [System.ServiceModel.ServiceContract]
    interface IServiceCommunication
    {
        [System.ServiceModel.OperationContract]
        void DataUpdated(string value,bool conn);
    }
}
