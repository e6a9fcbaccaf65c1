/*
 * Declares a wrapper that pairs a Xamarin.Forms DataTemplate with a Type and a default flag.
 */
using System;
using Xamarin.Forms;

namespace Views
{
    public interface IDataTemplateWrapper
    {
        bool IsDefault { get; set; }
        DataTemplate WrappedTemplate { get; set; }
        Type Type { get; }
    }
}
