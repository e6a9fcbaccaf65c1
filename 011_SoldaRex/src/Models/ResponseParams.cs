/*
 * A dictionary that maps ResponseType enum keys to untyped object values.
 */
using System.Collections.Generic;
using Enums;

namespace SoldaRex.Models
{
    public class ResponseParams : Dictionary<ResponseType, object>
    {
    }
}
