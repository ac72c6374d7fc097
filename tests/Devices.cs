using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MG400BLL;
using Xunit;

// The stand-in devices write what they receive on standard output, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Sets up FindHIDBLL as the program's start does, and reads what the stand-in devices
    /// received and what CountStr logged.
    /// </summary>
    internal static class Devices
    {
        public static FindHIDBLL Start(int layout, string language)
        {
            KeyCodeIndex.myDictionary.Clear();
            KeyCodeIndex.InitCode(ref KeyCodeIndex.keycode_table, layout);
            KeyCodeIndex.FindCode(layout, language);
            FindHIDBLL hid = new FindHIDBLL();
            hid.InitSpecialKey();
            hid.LoadLanToSpicalText(language);
            hid.FindHID();
            hid.FindHIDMouse();
            return hid;
        }

        /// <summary>
        /// Runs the action and returns the lines the devices received, once there are as many as
        /// expected (a thread may still be sending), or after five seconds.
        /// </summary>
        public static string[] Sent(Action action, int expected)
        {
            TextWriter old = Console.Out;
            StringWriter text = new StringWriter();
            TextWriter output = TextWriter.Synchronized(text);
            Console.SetOut(output);
            try
            {
                action();
                for (int wait = 0; ; wait += 10)
                {
                    string[] lines;
                    lock (output)
                    {
                        lines = text.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    if (lines.Length >= expected || wait >= 5000)
                    {
                        return lines;
                    }
                    Thread.Sleep(10);
                }
            }
            finally
            {
                Console.SetOut(old);
            }
        }

        /// <summary>
        /// The bytes of a received line such as "mouse 00-08-...".
        /// </summary>
        public static byte[] Bytes(string line)
        {
            return line.Split(' ')[1].Split('-').Select(hex => Convert.ToByte(hex, 16)).ToArray();
        }

        /// <summary>
        /// Runs the action and returns what CountStr logged.
        /// </summary>
        public static string Logged(Action action)
        {
            StringWriter text = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(text);
            Trace.Listeners.Add(listener);
            try
            {
                action();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            return text.ToString();
        }

        /// <summary>
        /// Runs the action with HID_STUB_DEVICES naming the plugged devices, then unsets it.
        /// </summary>
        public static void Plugged(string devices, Action action)
        {
            Environment.SetEnvironmentVariable("HID_STUB_DEVICES", devices);
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("HID_STUB_DEVICES", null);
            }
        }
    }
}
