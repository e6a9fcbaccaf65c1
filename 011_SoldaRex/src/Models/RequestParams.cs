/*
 * A string-keyed dictionary of string values that carries every request's arguments.
 */
using System.Collections.Generic;

namespace SoldaRex.Models
{
    public class RequestParams : Dictionary<string, string>
    {
    }
}
