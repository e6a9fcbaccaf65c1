using System;

namespace Core
{
    /// <summary>
    /// Common base of the app's data models (service records, lesson and slide models). It carries
    /// no state of its own; the subclasses declare their JSON-mapped properties.
    /// </summary>
    [Serializable]
    public class WCCModel
    {
    }
}
