/*
 * Checks whether any running process has a given name, comparing the names case-insensitively.
 */
using System;
using System.Diagnostics;

namespace CommonUIManaged.Utility
{
    /// <summary>
    /// 处理进程相关的功能
    /// </summary>
    public sealed class RunningProcess
    {
        /// <summary>
        /// 查找指定名称的进程
        /// </summary>
        /// <param name="pName">要查找的进程名</param>
        /// <returns>找到则返回true，否则返回false</returns>
        public static bool SearchProcessByName(string pName)
        {
            bool flag = false;

            Process[] process = Process.GetProcesses();

            foreach (Process proc in process)
            {
                // Both sides are lower-cased, so "Notepad" matches "notepad"; the loop stops at
                // the first match, and ProcessName carries no .exe extension.
                if (proc.ProcessName != null && proc.ProcessName.ToLower() == pName.ToLower())
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
    }

}
