// Stands in for AutoCAD's Autodesk.AutoCAD.ApplicationServices: one document whose command line
// input is a queue.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static event EventHandler Idle;

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>Raised by the host each time it waits for input.</summary>
        public static void RaiseIdle()
        {
            Idle?.Invoke(null, EventArgs.Empty);
        }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        /// <summary>What the command line runs before it reads the next line that the user types.</summary>
        public Queue<string> Input { get; } = new Queue<string>();

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Input.Enqueue(command);
        }
    }
}
