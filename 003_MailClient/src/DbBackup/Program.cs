/*
 * Entry point for the backup tool. It parses "-name value" arguments, runs the backup form and
 * returns the form's result code. An ExpectedException maps to its own code or to GeneralError.
 * Any other exception shows its message and stack trace and returns 2.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Common.UI;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.DbBackup
{
    public static class Program
    {
        public static int MainDbBackup(string[] args)
        {
            try
            {
                var formBackup = new FormBackup(GetProgramArguments(args));

                Application.Run(formBackup);

                return (int)formBackup.ResultCode;
            }
            catch (ExpectedException e)
            {
                return (int) e.ResultCode.GetValueOrDefault(ResultCode.GeneralError);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n\r\n" + e.StackTrace);
                return 2;
            }
        }

        private static Dictionary<string, string> GetProgramArguments(string[] args)
        {
            var programArguments = new Dictionary<string, string>();

            var nextArgIsParameter = false;
            var lastArg = string.Empty;

            for (int i = 0; i < args.Length; i++)
            {
                // Any argument starting with "-" becomes a key with an empty value; a repeated key
                // keeps its earlier value unless a new value follows.
                if (args[i].StartsWith("-"))
                {
                    nextArgIsParameter = true;
                    lastArg = args[i];
                    if (!programArguments.ContainsKey(lastArg))
                    {
                        programArguments.Add(lastArg, string.Empty);
                    }
                }
                else if (nextArgIsParameter)
                {
                    if (programArguments.ContainsKey(lastArg))
                    {
                        programArguments[lastArg] = args[i];
                    }
                    else
                    {
                        programArguments.Add(lastArg, args[i]);
                    }

                    nextArgIsParameter = false;
                }
            }

            return programArguments;
        }
    }
}
