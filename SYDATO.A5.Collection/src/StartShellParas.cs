/*
 * Carries the nine launch parameters that a parent process passes to a child process on its
 * command line. ToString writes them space-separated in a fixed order and the string[] constructor
 * reads them back in that same order, so the two must change together. Only the password is
 * encoded: spaces and emptiness are replaced by markers so that it survives as one argument.
 * Static properties read install paths from the local machine registry.
 */
using System;

namespace SYDATO.A5.Collection
{
    /// <summary>
    /// 类型
    /// </summary>
    public enum EnumCADIntegrationType
    { 
        /// <summary>
        /// These numbers are what ToString writes and the args constructor casts back, so both
        /// processes must agree on them; the cast accepts any integer, whether it is defined here
        /// or not.
        /// </summary>
        UnknownIntegration = -1,    //未知的Integration，这个基本上都不会出现
        AutoCADIntegration = 0,     //AutoCAD组件的Shell启动
        CAD2DIntegration = 1,       //CAD2D组件的Shell启动
        CAD3DIntegration = 2,       //CAD3D组件的Shell启动
        CADCAPPIntegration = 3,     //CAD CAPP组件的Shell启动
        OtherIntegration = 4,       //其他组件，仅仅是占位，没有用这个
        NotIntegration = 5,         //不是插件模式调用。即单机用
        Interface = CAD2DIntegration, //020（CAD2D接口）的集成类型
        Export = 6,                 //导出向导（桌面的导出模式）
    }

    /// <summary>
    /// 结合WMD系统，每个Integration组件启动时所需要的参数
    /// </summary>
    public struct StartShellParas
    {
        /// <summary>
        /// The properties have private setters, so values are fixed once a constructor finishes;
        /// the default struct value has every string null and the handle zero.
        /// </summary>
        EnumCADIntegrationType _cadIntegrationType;
        /// <summary>
        /// 集成类型，如AutoCAD/CAD3D/CAD2D/CAD CAPP
        /// </summary>
        public EnumCADIntegrationType CADIntegrationType { get { return this._cadIntegrationType; } private set { this._cadIntegrationType = value; } }

        int _pid;
        /// <summary>
        /// 当前此进程的ID
        /// </summary>
        public int CurrentProcessID { get { return this._pid; } private set { this._pid = value; } }

        IntPtr _parentWmdHwnd;
        /// <summary>
        /// 父匡体WMD系统窗口的句柄
        /// </summary>
        public IntPtr ParentWmdHandle { get { return this._parentWmdHwnd; } private set { this._parentWmdHwnd = value; } }

        string _rotObjectStrClsId;
        /// <summary>
        /// 注册到ROT表中的COM对象的COMGUID。
        /// 其子进程完全可以通过ROT表找到父进程其所注册的COM对象，以便进行COM通讯
        /// </summary>
        public string RotObjectGuid { get { return this._rotObjectStrClsId; } private set { this._rotObjectStrClsId = value; } }

        string _cadInterfaceVer;
        /// <summary>
        /// Integration Interface 的版本。
        /// 父匡体和子进程(Integration插件)之间进行Com交互的接口的版本号。
        /// </summary>
        public string CADInterfaceVersion { get { return this._cadInterfaceVer; } private set { this._cadInterfaceVer = value; } }

        string _userName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get { return this._userName; } private set { this._userName = value; } }

        string _password;
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get { return this._password; } private set { this._password = value; } }

        string _serverip;
        /// <summary>
        /// 服务器Ip
        /// </summary>
        public string ServerIP { get { return this._serverip; } private set { this._serverip = value; } }

        string _serverport;
        /// <summary>
        /// 服务器端口
        /// </summary>
        public string PortNum { get { return this._serverport; } private set { this._serverport = value; } }

        /// <summary>
        /// 主要用于把密码中的空格转换为@S@，不然会出错！
        /// Invalid Character(s) in argument string
        /// </summary>
        private string SpaceStandin { get { return "@S@"; } }

        /// <summary>
        /// 密码为空时，用这个字符串来标示
        /// </summary>
        private string EmptyStandin { get { return "@E@"; } }

        /// <summary>
        /// 构建启动Integration的参数 
        /// </summary>
        /// <param name="currentProcessID">当前进程ID</param>
        /// <param name="cadIntegrationType">怎么来启动Integration，是插件（Integration类型）还是客户端直接启动</param>
        /// <param name="parentWmdHandle">父匡体WMD系统的ID</param>
        /// <param name="rotObjectGuid">父匡体注册在ROT表中的COM对象</param>
        /// <param name="cadInterfaceVersion">父匡体和子进程(Integration插件)之间进行Com交互的接口的版本号</param>
        public StartShellParas(int currentProcessID,
            EnumCADIntegrationType cadIntegrationType, IntPtr parentWmdHandle, string rotObjectGuid, string cadInterfaceVersion,
            string username, string password, string serverip, string port)
            : this()
        {
            // The ": this()" call zero-fills every field first, which a struct constructor needs
            // before it may call property setters.
            this.CurrentProcessID = currentProcessID;
            this.CADIntegrationType = cadIntegrationType;
            this.ParentWmdHandle = parentWmdHandle;
            this.RotObjectGuid = rotObjectGuid;
            this.CADInterfaceVersion = cadInterfaceVersion;
            this.UserName = username;
            this.Password = password;
            this.ServerIP = serverip;
            this.PortNum = port;
        }

        /// <summary>
        /// 用于构建参数 
        /// </summary>
        /// <param name="args"></param>
        public StartShellParas(string[] args)
            : this()
        {
            // The arguments are positional: 0 process id, 1 integration type number, 2 parent
            // handle as a decimal integer, 3 ROT GUID, 4 interface version, 5 user name, 6 encoded
            // password, 7 server, 8 port.
            int i = 0;
            try
            {
                // If args is too short or a number fails to parse, the exception is swallowed.
                // Fields read before the failure keep their values and the rest stay default; for
                // example, three arguments set the id, type and handle and leave every string
                // null.
                this.CurrentProcessID = int.Parse(args[i++]);
                this.CADIntegrationType = (EnumCADIntegrationType)int.Parse(args[i++]);
                // The handle is parsed as an int, so handles written by ToString must fit in 32
                // bits.
                this.ParentWmdHandle = new IntPtr(int.Parse(args[i++]));
                this.RotObjectGuid = args[i++];
                this.CADInterfaceVersion = args[i++];
                this.UserName = args[i++];
                // Undoes the encoding from ToString: "@E@" becomes empty and each "@S@" becomes a
                // space.
                this.Password = ReplaceStandinWithSpace(args[i++]);
                this.ServerIP = args[i++];
                this.PortNum = args[i++];
            }
            catch
            {
            }
        }

        public override string ToString()
        {
            // Nine space-separated fields in the order the string[] constructor reads them; the
            // type is written as its number, so CAD3DIntegration becomes 2.
            string fmtStr = "{0} {1} {2} {3} {4} {5} {6} {7} {8}";
            // RotObjectGuid and CADInterfaceVersion must be non-null because ToString is called on
            // them. Only Password is encoded, so the other fields must not contain spaces if they
            // are to parse back as single arguments.
            return string.Format(fmtStr, CurrentProcessID.ToString().Trim(),
                (int)CADIntegrationType,
                ParentWmdHandle.ToString().Trim(),
                RotObjectGuid.ToString().Trim(),
                CADInterfaceVersion.ToString().Trim(),
                UserName,
                ReplaceSpaceWithStandin(Password),
                ServerIP,
                PortNum);
        }

        /// <summary>
        /// 将特殊字符，如空格用字符串脱码换掉，解决字符串作为参数时，有空格给出如下错误
        /// Invalid Character(s) in argument string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string ReplaceSpaceWithStandin(string str)
        {
            // Null or empty becomes "@E@" so the argument is never empty; otherwise each space
            // becomes "@S@", so "a b" gives "a@S@b".
            if (string.IsNullOrEmpty(str))
            {
                return EmptyStandin;
            }
            else
            {
                return str.Replace(" ", SpaceStandin);
            }
        }

        private string ReplaceStandinWithSpace(string str)
        {
            // str must be non-null, and only an exact "@E@" maps back to an empty password.
            if (str.Equals(EmptyStandin))
            {
                return string.Empty;
            }
            else
            {
                return str.Replace(SpaceStandin, " ");
            }
        }

        /// <summary>
        /// 获取此CAXA WMD 协同系统的名字，常用于调用APPDATA的时候
        /// </summary>
        public static string ApplicationName { get { return "New SYDATO EB AddOn"; } }

        /// <summary>
        /// 获取CAXA集成的安装核心路径
        /// </summary>
        public static string SYDATOIntegrationSetupPath
        {
            get
            {
                // The subkey name ends in ApplicationName, so changing that name changes which key
                // is read. The key and its Path value must exist, because a missing one ends in
                // NullReferenceException.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey regSubKey = regKey.OpenSubKey(
                    string.Format(@"SOFTWARE\SYDATO\SYDATO PLM\2011\{0}", StartShellParas.ApplicationName));
                string exePath = "";
                exePath = regSubKey.GetValue("Path").ToString();
                regSubKey.Close();
                return exePath;
            }
        }

        /// <summary>
        /// 此软件存放准备纳入产品资源库的文件路径
        /// </summary>
        public static string ACADIntegrationSetupPath
        {
            get
            {
                // Same lookup with a fixed subkey name: OpenSubKey opens it read-only, and it is
                // closed after Path is read.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey regSubKey = regKey.OpenSubKey(
                     @"SOFTWARE\SYDATO\SYDATO PLM\2011\ACAD Intergration");
                string exePath = "";
                exePath = regSubKey.GetValue("Path").ToString();
                regSubKey.Close();
                return exePath;
            }
        }

        /// <summary>
        /// SolidWorks集成启动库存放的位置
        /// </summary>
        public static string SWIntegrationSetupPath
        {
            get
            {
                // Same read-only lookup of the Path value; the same key-and-value existence rule
                // applies.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey regSubKey = regKey.OpenSubKey(
                     @"SOFTWARE\SYDATO\SYDATO PLM\2011\ACAD Intergration");
                string exePath = "";
                exePath = regSubKey.GetValue("Path").ToString();
                regSubKey.Close();
                return exePath;
            }
        }

    }
}
