
/*
 * Declares callbacks for play/pause requests and slide type changes.
 */
using Enums;

namespace RALRIVEL.ViewModels
{
    public delegate void OnPlayPause(bool play);
    public delegate void OnSlideTypeChange(LessonSlideType slideType, string SlideID, ListTextItemLists list);
}
