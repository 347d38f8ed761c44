/*
 * Entry point that either opens the window or passes a command to an instance that is already
 * running. It counts processes with its own name. When it is the only one, it rewrites the first
 * argument, creates a WindowBox and runs a message loop with no main form, so the loop ends only
 * when Application.Exit is called. When another instance exists, "-restart" and the "-r..."
 * arguments still open a window in this process. Every other argument goes to the running instance
 * through ProcessMsgEx.SendMessage, and this process then exits.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace XStart
{
    static class Program
    {
        [STAThread]
        static void Main(String[] args)
        {
            Process current = Process.GetCurrentProcess();
            // Matching by process name includes this process, so a count of 1 means no other
            // process with the same name is running.
            Process[] proc = Process.GetProcessesByName(current.ProcessName);
            int processCount = proc.Length;

            if (processCount == 1)
            {
                Boolean exec = true;

                if (args.Length > 0)
                {
                    switch (args[0])
                    {
                        // "-show" followed by a value moves that value into args[0] and clears
                        // args[1], so WindowBox gets the value; for example "-show x" becomes
                        // ["x", null]. "-show" on its own reaches WindowBox unchanged.
                        case "-show":
                            if (args.Length > 1)
                            {
                                args[0] = args[1];
                                args[1] = null;
                            }
                            break;
                        // "-restart" on its own becomes a null argument, as on a plain start;
                        // "-restart -show" becomes "-show"; any other second argument leaves
                        // "-restart" in args[0].
                        case "-restart":
                            if (args.Length == 1)
                            {
                                args[0] = null;
                            }
                            else
                            {
                                if (args[1] == "-show")
                                {
                                    args[0] = "-show";
                                    args[1] = null;
                                }
                            }
                            break;
                        // "-exit" skips creating the window, and Main returns without starting a
                        // message loop.
                        case "-exit":
                            exec = false;
                            Application.Exit();
                            break;
                    }
                }

                if (exec == true)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // WindowBox receives the rewritten first argument, which can be null after the
                    // cases above, or null when no arguments were given.
                    if (args.Length > 0)
                    {
                        new WindowBox(args[0]);
                    }
                    else
                    {
                        new WindowBox(null);
                    }

                    // The loop has no form attached, so it keeps running while the window is
                    // hidden and ends only when Application.Exit is called.
                    Application.Run();
                }
            }
            else
            {
                if (args.Length > 0)
                {
                    switch (args[0])
                    {
                        // The same "-show" rewrite as above, but the result is sent to the running
                        // instance below: either the value after "-show", or "-show" itself.
                        case "-show":
                            if (args.Length > 1)
                            {
                                args[0] = args[1];
                                args[1] = null;
                            }
                            break;

                        // A second process started with "-restart" opens its own window instead of
                        // sending a message. It passes "-rshow" only when the second argument is
                        // exactly "-show" and "-rhide" otherwise, then returns when its loop ends.
                        case "-restart":
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            if (args.Length > 1)
                            {
                                if (args[1] == "-show")
                                {
                                    new WindowBox("-rshow");
                                }
                                else
                                {
                                    new WindowBox("-rhide");
                                }
                            }
                            else
                            {
                                new WindowBox("-rhide");
                            }

                            Application.Run();
                            return;

                        // These three arguments go straight to a new WindowBox in this process,
                        // with no message sent.
                        case "-rshow": case "-rhide": case "-rsuccess":
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            new WindowBox(args[0]);

                            Application.Run();
                            return;
                    }

                    // Any other first argument, including unknown ones, is forwarded as is.
                    ProcessMsgEx process = new ProcessMsgEx();
                    process.SendMessage(args[0]);

                    Application.Exit();
                }
                else
                {
                    // With no arguments, the running instance is sent the fixed message
                    // "-show/hide".
                    ProcessMsgEx process = new ProcessMsgEx();
                    process.SendMessage("-show/hide");

                    Application.Exit();
                }
            }
        }
    }
}
