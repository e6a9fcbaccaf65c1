/*
 * Contract for a map location item: name, details, position, image, phone, email, type and three
 * opening-hours strings, plus screen points and size for its map, call and email controls.
 * DistanceRange and FilterFlag each return a bool, one for an integer and one for a flag array.
 */
using System;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Interfaces
{
    public interface IMapModel
    {
        string Name { get; set; }
        string Details { get; set; }
        Position Location { get; set; }
        string ImageUrl { get; set; }
        bool DistanceRange(int a);

        // For the phone and the email
        string PhoneNumber { get; set; }
        string email { get; set; }
        string Type { get; set; }
        bool emailtrue { get; set; }
        Point MapPosition { get; set; }
        Point CallPosition { get; set; }
        Point EmailPosition { get; set; }
        double Height { get; set; }
        double Width { get; set; }
        int FilterIndex { get; set; }
        bool FilterFlag(bool[] flag);
        string OperationHours1 { get;set; }
        string OperationHours2 { get; set; }
        string OperationHours3 { get; set; }
    }
}
