/*
 * Declares a callback that receives the current observable collection of lesson models.
 */
using Interfaces;
using System.Collections.ObjectModel;

namespace RALRIVEL.Interfaces
{
    public delegate void OnListChange(ObservableCollection<Models.Core.LessonModel> list);
}
