using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Interfaces;
using Xamarin.Forms.Maps;

namespace ExtendedViews
{
    /// <summary>
    /// Map of clinics or stores. Each location gets a pin; the platform renderer shows its info
    /// window and runs the commands (details, directions, e-mail) with the location's model, and
    /// the busy commands around its own work.
    /// </summary>
    public class ExtendedMap : Map
    {
        private readonly List<IMapModel> _items = new List<IMapModel>();

        public ICommand ShowDetailCommand { get; set; }
        public ICommand ShowMapDetailCommand { get; set; }
        public ICommand ShowEmailDetailCommand { get; set; }
        public ICommand BusyCommand { get; set; }
        public ICommand NotBusyCommand { get; set; }

        /// <summary>
        /// The locations the pins stand for, in pin order.
        /// </summary>
        public IList<IMapModel> Items
        {
            get
            {
                return _items;
            }
        }

        public ExtendedMap(MapSpan region) : base(region)
        {
        }

        /// <summary>
        /// Replaces the pins with one pin per location of the list; null clears them.
        /// </summary>
        public void UpdatePins(ObservableCollection<IMapModel> items)
        {
            _items.Clear();
            Pins.Clear();
            if (items == null)
            {
                return;
            }
            foreach (var item in items.ToList())
            {
                _items.Add(item);
                Pins.Add(new Pin
                {
                    Label = item.Name,
                    Address = item.Details,
                    Position = item.Location,
                    Type = PinType.Place
                });
            }
        }
    }
}
