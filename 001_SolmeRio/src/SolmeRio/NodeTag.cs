/*
 * Models one node of a parent-linked tree: its NodeType, a parent link, and string settings for a
 * serial, network or Bluetooth connection, start and stop commands, a serial number, topology
 * names and a net name. A node is built bare from a type and parent, or from an XML element's
 * attributes. CreateSelfNode writes the same attributes back, so the two attribute lists must
 * change together. Path members walk Parent until null: DirectoryPath maps names to folders under
 * the Root node's FilePath, and the Rfs and Tgz helpers find the nearest node of that type, whose
 * folder GetBinPath and the rename methods use.
 */
using System;
using System.Collections.Generic;

namespace SolmeRio
{
    class NodeTag
    {
        /// <summary>
        /// The node's kind: GetPath, GetRfs, GetTgz and the Rfs and Tgz path helpers branch on it,
        /// testing for Document, Root, Rfs and Tgz.
        /// </summary>
        private NodeType type;
        /// <summary>
        /// Enclosing node, or null at the top of the tree; no upward walk in this class goes past a
        /// null parent.
        /// </summary>
        private NodeTag parent;
        private DateTime lastSeen;
        private DateTime lastLost;

        public DateTime LastSeen
        {
            get { return lastSeen; }
            set { lastSeen = value; }
        }        
        
        public DateTime LastLost
        {
            get { return lastLost; }
            set { lastLost = value; }
        }

        /// <summary>
        /// Every setting is held as raw text, empty by default, exactly as read from and written to
        /// XML attributes; nothing in this class parses or checks these values.
        /// </summary>
        string name = "";
        string desc = "";
        string path = "";
        string conType = "";         
        string sername = "";
        string serspeed = "";
        string serdata = "";
        string serstop = "";
        string serdtr = "";
        string serrts = "";
        string sershake = "";
        string serparity = "";
        string ip = "";
        string port = "";
        string btname = "";
        string btaddr = "";
        string startcommand = "";
        string stopcommand = "";
        string serialno = "";
        string stationname = "";
        string substationname = "";
        string bayname = "";
        string netname = "";
        

        /// <summary>
        /// Builds a node whose text settings all stay empty and whose LastSeen and LastLost keep
        /// DateTime.MinValue, since only the XML constructor sets them.
        /// </summary>
        public NodeTag(NodeType type, NodeTag parent)
        {
            this.type = type;
            this.parent = parent;
        }

        /// <summary>
        /// Fills the node from an XML element's attributes; FindAttrValue turns each missing
        /// attribute into an empty string, so only Type must be present.
        /// </summary>
        public NodeTag(System.Xml.XmlNode node, NodeTag parent)
        {
            name = FindAttrValue(node, "Name");
            path = FindAttrValue(node, "Path");
            // Inside the attribute, Desc holds '<br>' in place of line breaks; reading turns each
            // '<br>' into CRLF, and CreateSelfNode reverses that.
            desc = FindAttrValue(node, "Desc").Replace("<br>", "\r\n");
            // Enum.Parse throws ArgumentException when Type is missing (which yields an empty
            // string) or names no NodeType member, so construction fails for such an element.
            type = (NodeType)Enum.Parse(typeof(NodeType), FindAttrValue(node, "Type"));
			
            conType = FindAttrValue(node, "ConType");

            sername = FindAttrValue(node, "SerName");
            serspeed = FindAttrValue(node, "SerSpeed");
            serdata = FindAttrValue(node, "SerData");
            serstop = FindAttrValue(node, "SerStop");
            serdtr = FindAttrValue(node, "SerDtr");
            serrts = FindAttrValue(node, "SerRts");
            sershake = FindAttrValue(node, "SerShake");
            serparity = FindAttrValue(node, "SerParity");
            
			ip = FindAttrValue(node, "Ip");
            port = FindAttrValue(node, "Port");

            btname = FindAttrValue(node, "BtName");
            btaddr = FindAttrValue(node, "BtAddr");

            startcommand = FindAttrValue(node, "Start");
            stopcommand = FindAttrValue(node, "Stop");

            serialno = FindAttrValue(node, "SerialNumber");

            // The Station attribute fills substationname and Substation fills stationname.
            // CreateSelfNode writes them back the same crossed way, so a save and reload keeps
            // each attribute's value, and the two mappings must change together.
            substationname = FindAttrValue(node, "Station");
            stationname = FindAttrValue(node, "Substation");
            bayname = FindAttrValue(node, "Bay");

            netname = FindAttrValue(node, "NetName");

            // LastSeen starts one day after LastLost, so LastSeen compares as the later time until
            // either is assigned.
            lastSeen = new DateTime(1960, 1, 2);
            lastLost = new DateTime(1960, 1, 1);
            this.parent = parent;
        }

        /// <summary>
        /// Returns the attribute's text, or an empty string when the node, its attribute collection
        /// or the named attribute is missing; the lookup matches the name exactly, case included.
        /// </summary>
        public string FindAttrValue(System.Xml.XmlNode node, string attrname)
        {
            string val = "";
            if (node != null)
                if (node.Attributes != null)
                {
                    System.Xml.XmlAttribute at = (System.Xml.XmlAttribute)node.Attributes.GetNamedItem(attrname);
                    if (at != null) val = at.Value;
                }
            return val;
        }

        /// <summary>
        /// Creates a 'Node' element owned by doc with one attribute per setting but does not insert
        /// it, so the caller must append it; Parent, LastSeen and LastLost are not written.
        /// </summary>
        public System.Xml.XmlNode CreateSelfNode(System.Xml.XmlDocument doc)
        {
            System.Xml.XmlElement selfnode = doc.CreateElement("Node");
            selfnode.SetAttribute("Name", name);
            selfnode.SetAttribute("Type", Type.ToString());
            selfnode.SetAttribute("Path", path);
            selfnode.SetAttribute("Desc", desc.Replace("\r\n", "<br>"));
            selfnode.SetAttribute("ConType", conType);
            selfnode.SetAttribute("SerName", sername);
            selfnode.SetAttribute("SerSpeed", serspeed);
            selfnode.SetAttribute("SerData", serdata);
            selfnode.SetAttribute("SerStop", serstop);
            selfnode.SetAttribute("SerDtr", serdtr);
            selfnode.SetAttribute("SerRts", serrts);
            selfnode.SetAttribute("SerShake", sershake);
            selfnode.SetAttribute("SerParity", serparity);
            selfnode.SetAttribute("Ip", ip);
            selfnode.SetAttribute("Port", port);
            selfnode.SetAttribute("BtName", btname);
            selfnode.SetAttribute("BtAddr", btaddr);
            selfnode.SetAttribute("Start", startcommand);
            selfnode.SetAttribute("Stop", stopcommand);
            selfnode.SetAttribute("SerialNumber", serialno);
            selfnode.SetAttribute("Station", substationname);
            selfnode.SetAttribute("Substation", stationname);
            selfnode.SetAttribute("Bay", bayname);
            selfnode.SetAttribute("NetName", netname);
            return selfnode;
        }

        public NodeType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// True only when ConType is exactly 'Serial', 'Net' or 'Bluetooth'; the comparison is
        /// case-sensitive, so 'serial' or an empty ConType gives false.
        /// </summary>
        public bool ConSelected
        {
            get
            {
                return ConType == "Serial" || ConType == "Net" || ConType == "Bluetooth";
            }
        }

        /// <summary>
        /// True when this node itself has any of the three topology names; unlike GetTopologyTexts,
        /// it does not look at parents.
        /// </summary>
        public bool TopologySelected
        {
            get
            {
                return StationName != "" || SubstationName != "" || BayName != "";
            }
        }

        public string StationName
        {
            get
            {
                return stationname;
            }
            set
            {
                stationname = value;
            }
        }

        public string SubstationName
        {
            get
            {
                return substationname;
            }
            set
            {
                substationname = value;
            }
        }

        public string BayName
        {
            get
            {
                return bayname;
            }
            set
            {
                bayname = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return serialno;
            }
            set
            {
                serialno = value;
            }
        }

        public string ConType
        {
            get
            {
                return conType;
            }
            set
            {
                conType = value;
            }
        }

        public string SerName
        {
            get
            {
                return sername;
            }
            set
            {
                sername = value;
            }
        }

        public string NetName
        {
            get
            {
                return netname;
            }
            set
            {
                netname = value;
            }
        }

        public string SerSpeed
        {
            get
            {
                return serspeed;
            }
            set
            {
                serspeed = value;
            }
        }

        public string SerData
        {
            get
            {
                return serdata;
            }
            set
            {
                serdata = value;
            }
        }

        public string SerStop
        {
            get
            {
                return serstop;
            }
            set
            {
                serstop = value;
            }
        }

        public string SerDtr
        {
            get
            {
                return serdtr;
            }
            set
            {
                serdtr = value;
            }
        }

        public string SerRts
        {
            get
            {
                return serrts;
            }
            set
            {
                serrts = value;
            }
        }

        public string SerShake
        {
            get
            {
                return sershake;
            }
            set
            {
                sershake = value;
            }
        }

        public string SerParity
        {
            get
            {
                return serparity;
            }
            set
            {
                serparity = value;
            }
        }

        public string Ip
        {
            get
            {
                return ip;
            }
            set
            {
                ip = value;
            }
        }

        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public string BtName
        {
            get
            {
                return btname;
            }
            set
            {
                btname = value;
            }
        }

        public string BtAddr
        {
            get
            {
                return btaddr;
            }
            set
            {
                btaddr = value;
            }
        }

        public string StartCommand
        {
            get
            {
                return startcommand;
            }
            set
            {
                startcommand = value;
            }
        }

        public string StopCommand
        {
            get
            {
                return stopcommand;
            }
            set
            {
                stopcommand = value;
            }
        }

        public string Desc
        {
            get
            {
                return desc;
            }
            set
            {
                desc = value;
            }
        }

        /// <summary>
        /// Its meaning depends on Type as the path helpers use it: on the Root node it is the
        /// folder put in front of the tree's names, and on an Rfs or Tgz node it is the file name
        /// that GetRfsPath or GetTgzPath appends to that node's folder.
        /// </summary>
        public string FilePath
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        /// <summary>
        /// Changing Parent changes every derived path, since DirectoryPath, ProjectPath and the Has
        /// and Get helpers walk it again on each call.
        /// </summary>
        public NodeTag Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        public string DirectoryPath
        {
            get
            {
                return GetPath(this);
            }
        }

        public string ProjectPath
        {
            get
            {
                return GetProjectPath(this);
            }
        }

        /// <summary>
        /// HasParentRfs and HasParentTgz both count this node itself, because GetRfs and GetTgz
        /// start at this, so an Rfs node reports true here.
        /// </summary>
        public bool HasParentRfs
        {
	        get
	        {
                return GetRfs(this);
	        }
        }

        public bool HasParentTgz
        {
            get
            {
                return GetTgz(this);
            }
        }

        private bool GetRfs(NodeTag tag)
        {
            while (tag != null)
            {
                if (tag.Type == NodeType.Rfs) return true;
                tag = tag.Parent;
            }
            return false;
        }

        /// <summary>
        /// Fills each ref string that is still empty from the nearest node, starting at this one,
        /// that has that name set; a value passed in non-empty is kept, and a name found nowhere
        /// stays empty. For example, with bay 'B1' here and bay 'B0' plus station 'St' on the
        /// parent, the result is bay 'B1' and station 'St'.
        /// </summary>
        public void GetTopologyTexts(ref string station, ref string substation, ref string bay)
        {
            NodeTag tag = this;
            while (tag != null)
            {
                if (station == "" && tag.stationname != "")
                {
                    station = tag.stationname;
                }

                if (substation == "" && tag.substationname != "")
                {
                    substation = tag.substationname;
                }

                if (bay == "" && tag.bayname != "")
                {
                    bay = tag.bayname;
                }
                tag = tag.Parent;
            }
        }

        private bool GetTgz(NodeTag tag)
        {
            while (tag != null)
            {
                if (tag.Type == NodeType.Tgz) return true;
                tag = tag.Parent;
            }
            return false;
        }

        /// <summary>
        /// Builds a backslash-separated path from the root down to tag. A Document node contributes
        /// "doc" instead of its name. The Root node prefixes everything gathered so far with its
        /// FilePath, the folder above the project's, and adds a backslash only if FilePath lacks one.
        /// For example, a document under root "S" with FilePath "C:\d" gives "C:\d\S\doc".
        /// </summary>
        private string GetPath(NodeTag tag)
        {
            string path = "";
            while( tag != null )
            {
                if (tag.type != NodeType.Document)
                {
                    if (path != "") path = tag.name + "\\" + path;
                    else path = tag.name;
                    // The Root check comes after the name step, so the Root's own name is already
                    // in path when its FilePath is put in front.
                    if (tag.type == NodeType.Root)
                    {
                        if (tag.FilePath.EndsWith("\\"))
                            path = tag.FilePath + path;
                        else
                            path = tag.FilePath + "\\" + path;
                    }
                }
                else
                    if (path != "") path = "doc\\" + path;
                    else path = "doc";
                tag = tag.Parent;
            }
            return path;
        }

        /// <summary>
        /// Joins the names of every node from the top down to tag with backslashes, with no
        /// Document substitution and no FilePath prefix: a node 'A' under root 'S' gives 'S\A'.
        /// </summary>
        private string GetProjectPath(NodeTag tag)
        {
            string path = "";
            while (tag != null)
            {
                if (path != "") path = tag.name + "\\" + path;
                else path = tag.name;
                tag = tag.Parent;
            }
            return path;
        }

        /// <summary>
        /// Finds the nearest Rfs node, starting with this one, and returns its GetPath folder plus
        /// a backslash and its FilePath. With root FilePath 'C:\d', root 'S' and Rfs node 'R' with
        /// FilePath 'f.img', the result is 'C:\d\S\R\f.img'. With no Rfs node the result is an
        /// empty string.
        /// </summary>
        public string GetRfsPath()
        {
            string path = "";
            NodeTag tag = this;
            while (tag != null && tag.Type != NodeType.Rfs)
            {
                tag = tag.Parent;
            }
            if (tag != null && tag.Type == NodeType.Rfs)
            {
                path = GetPath(tag);
                path = path + "\\" + tag.FilePath;
            }
            return path;
        }

        /// <summary>
        /// Lists the files matching '*.bin' in the nearest Rfs node's folder and returns the path
        /// GetFiles gives for the first one. With no Rfs node or no match it returns an empty
        /// string; a missing folder makes GetFiles throw.
        /// </summary>
        public string GetBinPath()
        {
            string path = "";
            NodeTag tag = this;
            while (tag != null && tag.Type != NodeType.Rfs)
            {
                tag = tag.Parent;
            }
            if (tag != null && tag.Type == NodeType.Rfs)
            {
                string[] filenames = System.IO.Directory.GetFiles(tag.DirectoryPath, "*.bin");
                if (filenames.Length > 0)
                    path = filenames[0];
            }
            return path;
        }

        /// <summary>
        /// Same search as GetRfsPath, for the nearest Tgz node: its folder, a backslash and its
        /// FilePath, or an empty string when there is none.
        /// </summary>
        public string GetTgzPath()
        {
            string path = "";
            NodeTag tag = this;
            while (tag != null && tag.Type != NodeType.Tgz)
            {
                tag = tag.Parent;
            }
            if (tag != null && tag.Type == NodeType.Tgz)
            {
                path = GetPath(tag);
                path = path + "\\" + tag.FilePath;
            }
            return path;
        }

        /// <summary>
        /// Copies each listed file into newdir under its own file name, overwriting any file
        /// already there; the first copy that fails throws and leaves the later files uncopied.
        /// </summary>
        private void CopyFiles(string[] filelist, string newdir)
        {
            foreach (string fname in filelist)
            {
                System.IO.File.Copy(fname, newdir + "\\" + System.IO.Path.GetFileName(fname), true);
            }
        }

        /// <summary>
        /// Empties newdir, deleting its files and, recursively, its subfolders. It then copies from
        /// this node's DirectoryPath, without subfolders, the '*.dsc' and '*.sgp' files and the
        /// files named param.xml, state.xml and static.xml. newdir must already exist, or
        /// DirectoryInfo.GetFiles throws.
        /// </summary>
        public void CopyFilesToPath(string newdir)
        {
            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(newdir);
            foreach (System.IO.FileInfo fi in dirInfo.GetFiles())
            {
                fi.Delete();
            }
            foreach (System.IO.DirectoryInfo subHelpDir in dirInfo.GetDirectories())
            {                
                subHelpDir.Delete(true);
            }
            // The clearing above runs before this copy, so newdir must not be this node's own
            // folder, or the sources are deleted before they are read.
            string dirpath = DirectoryPath;

            string[] filelist = System.IO.Directory.GetFiles(dirpath, "*.dsc");
            CopyFiles(filelist, newdir);
            filelist = System.IO.Directory.GetFiles(dirpath, "param.xml");
            CopyFiles(filelist, newdir);
            filelist = System.IO.Directory.GetFiles(dirpath, "state.xml");
            CopyFiles(filelist, newdir);
            filelist = System.IO.Directory.GetFiles(dirpath, "static.xml");
            CopyFiles(filelist, newdir);
            filelist = System.IO.Directory.GetFiles(dirpath, "*.sgp");
            CopyFiles(filelist, newdir);
        }

        /// <summary>
        /// Renames the nearest Rfs node's file to a stamped name and returns that name; File.Move
        /// throws if the file is missing or the new name is taken.
        /// </summary>
        public string RenameOldRfs()
        {
            string path = GetRfsPath();            
            // Drops the last two characters of the path, then appends the current hour, minute,
            // second, day, month and year, each unpadded and joined by underscores, so 09:05:07
            // adds '_9_5_7' before the date parts. With no Rfs node the path is empty and Remove
            // throws ArgumentOutOfRangeException.
            string newpath = path.Remove(path.Length - 2) + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year;
            System.IO.File.Move(path, newpath);
            return newpath;
        }

        /// <summary>
        /// Same renaming as RenameOldRfs, applied to the nearest Tgz node's file from GetTgzPath.
        /// </summary>
        public string RenameOldTgz()
        {
            string path = GetTgzPath();
            string newpath = path.Remove(path.Length - 2) + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year;
            System.IO.File.Move(path, newpath);
            return newpath;
        }

    }
}
