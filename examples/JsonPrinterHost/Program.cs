using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using FenleVik.JsonConsole;
using UnityEngine;

// Does the engine's part for JsonPrinter: runs its Start as a coroutine, waiting out each
// WaitForSeconds it yields.
var pPrinter = new JsonPrinter();
var pStart = typeof(JsonPrinter).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic);
var pCoroutine = (IEnumerator)pStart.Invoke(pPrinter, null);
while (pCoroutine.MoveNext())
{
    if (pCoroutine.Current is WaitForSeconds pWait)
    {
        Thread.Sleep(TimeSpan.FromSeconds(pWait.m_Seconds));
    }
}

// Usage: [search text] [tag ...]
if (args.Length > 0)
{
    JsonConsole.SetStringFilter(args[0]);
}
for (int i = 1; i < args.Length; i++)
{
    JsonConsole.AddTagFilter(args[i]);
}
JsonConsole.UpdateFilter();

foreach (int nIdx in JsonConsole.ListItemIdx)
{
    var pItem = JsonConsole.ListItem[nIdx];
    string sTitle = pItem.Title;
    if (JsonConsole.HasFilter)
    {
        TextHighlighter.SetHighlight(JsonConsole.SearchString, ref sTitle);
    }
    Console.WriteLine($"{pItem.Time:HH:mm:ss.fff} {pItem.Tag} {sTitle} {pItem.Size}");
}
