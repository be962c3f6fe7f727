// Part of the ad SDK stand-ins in stubs/, written for this project: one ad of a network, which only a
// load with an id or key makes ready and a show may spend. Each load, show and destroy is printed.
using System;

internal class Ad
{
    readonly string kind;
    string id;
    internal bool ready;

    internal Ad(string kind) => this.kind = kind;

    internal void Load(string id)
    {
        this.id = id;
        ready = !string.IsNullOrEmpty(id);
        Print(ready ? "loaded" : "failed to load");
    }

    internal void Show(bool spend)
    {
        if (!ready) return;
        Print("shown");
        ready = !spend;
    }

    internal void Destroy()
    {
        ready = false;
        Print("destroyed");
    }

    void Print(string what) => Console.WriteLine($"{kind} [{id}]: {what}");
}
