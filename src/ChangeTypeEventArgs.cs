using System;

namespace Excel4Cytetia
{
    /// <summary>
    /// NewType is "" for a change of the type group, else the new entity name. A listener sets
    /// Cancel to keep the previous type.
    /// </summary>
    public class ChangeTypeEventArgs : EventArgs
    {
        public string NewType { get; set; }
        public bool Cancel { get; set; }
    }
}
