/*
 * Installs or removes one assembly in the Global Assembly Cache from the command line, using a
 * single Publish instance for both steps. With one argument, the assembly path, it removes any
 * cached copy and then installs it, which amounts to a reinstall. With the path followed by "/u",
 * it only removes. Each outcome is printed as a console message, and exceptions are turned into
 * messages rather than exit codes.
 */
using System;
using System.EnterpriseServices.Internal;
using System.IO;
using System.Security;

namespace CxGACUtil
{
    /// <summary>
    /// GAC工具
    /// </summary>
    internal class Program
    {
        public static void Main(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                Console.WriteLine("GAC：参数为空！");
            }
            Publish publish = new Publish();
            if (args.Length == 1)
            {
                // Any exception from this removal is discarded, so the install below runs whatever
                // the removal's outcome.
                try
                {
                    publish.GacRemove(args[0]);
                }
                catch
                {
                }

                try
                {
                    publish.GacInstall(args[0]);
                    Console.WriteLine(string.Format("注册{0}到GAC成功.", args[0]));
                }
                catch (SecurityException)
                {
                    // This handler reports missing permission; C# requires it to come before the
                    // general Exception handler.
                    Console.WriteLine(string.Format("将{0}注册到GAC中失败：没有权限！", args[0]));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format("将{0}注册到GAC中失败：{1}", args[0], ex.Message));
                }
            }
            else if (args.Length == 2 && args[1].Equals("/u", StringComparison.OrdinalIgnoreCase))
            {
                // "/u" is matched case-insensitively, so "/U" also uninstalls; any other argument
                // count or second argument does nothing.
                try
                {
                    publish.GacRemove(args[0]);
                    Console.WriteLine(string.Format("从GAC中注销{0}成功.", args[0]));
                }
                catch (SecurityException)
                {
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：没有权限！", args[0]));
                }
                catch (ArgumentNullException)
                {
                    // ArgumentNullException derives from ArgumentException, so its handler must
                    // come before the ArgumentException handler to be reached.
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：程序集参数为空！", args[0]));
                }
                catch (ArgumentException)
                {
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：程序集参数为空字符串！", args[0]));
                }
                catch (FileNotFoundException)
                {
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：未找到指定程序集！", args[0]));
                }
                catch (FileLoadException)
                {
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：An assembly or module was loaded twice with two different evidences.", args[0]));
                }
                catch (BadImageFormatException)
                {
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：AssemblyPath is not a valid assembly.！", args[0]));
                }
                catch (Exception ex)
                {
                    // This handler covers any exception the more specific handlers above do not
                    // catch, and prints its message.
                    Console.WriteLine(string.Format("将{0}从GAC中注销失败：{1}", args[0], ex.Message));
                }
            }

        }
    }
}
