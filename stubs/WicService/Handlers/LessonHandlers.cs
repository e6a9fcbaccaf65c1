// Stand-in for the WIC web service (not available here): nutrition-education lessons. Slide IDs
// are positions 1..n; NextSlideID "0" ends the slides; each user's progress (last slide served,
// answers sent as ClientResponse, completion) is kept per lesson.
using System.Globalization;

namespace WicService;

public static class LessonHandlers
{
    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["GetAllLessons"] = GetAllLessons;
        map["GetLesson"] = GetLesson;
        map["GetSlide"] = GetSlide;
        map["GetNEResources"] = GetNEResources;
    }

    static string Id(int position) => position.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// Not started: PausedSlideID = FirstSlideID (the lesson list reads that as not started).
    /// Started: the last slide served, and NextSlideID (Resume) the one after it.
    /// Completed: IsLessonCompleted "1"; Resume starts over.
    /// The list (GetAllLessons) sends the picture as the marker "AA==": the app then asks GetLesson for it.
    /// </summary>
    static object LessonReply(Req r, Lesson lesson, bool inList = false)
    {
        var progress = r.Store.Data.LessonProgress.FirstOrDefault(p => p.Email == r.User!.Email && p.LessonID == lesson.LessonID);
        var count = lesson.Slides.Count;
        var started = progress != null && progress.PausedSlideID != "";
        var completed = progress?.Completed == true;
        int.TryParse(progress?.PausedSlideID, out var paused);
        var assigned = r.Store.HouseholdOf(r.User!, r.Session)?.AssignedLessons.FirstOrDefault(a => a.LessonID == lesson.LessonID);
        return new
        {
            lesson.LessonID,
            lesson.Title,
            lesson.Description,
            lesson.Duration,
            Status = completed ? "Completed" : started ? "InProgress" : "New",
            Active = "1",
            FirstSlideID = "1",
            PausedSlideID = completed ? Id(count) : started ? progress!.PausedSlideID : "1",
            NextSlideID = completed || !started ? "1" : Id(Math.Min(paused + 1, count)),
            r.User!.ClientID,
            lesson.CategoryCode,
            lesson.Language,
            LessonImage = inList ? "AA==" : lesson.LessonImage ?? Store.PlaceholderPng,
            BackgroundImage = lesson.BackgroundImage ?? Store.PlaceholderPng,
            IsLessonCompleted = completed ? "1" : "0",
            lesson.NutritionEducationTopicCode,
            DateAssigned = assigned == null ? null : Store.Date(r.Store.Today.AddDays(-assigned.AssignedDaysAgo)),
            lesson.CongratulationsMessage,
        };
    }

    static Lesson? LessonOf(Req r) => r.Store.Data.Lessons.FirstOrDefault(l => l.LessonID == r["LessonID"]);

    static Reply GetAllLessons(Req r)
    {
        if (r.User == null) return Reply.Expired();
        return Reply.Ok(Store.InLanguage(r.Store.Data.Lessons, l => l.Language, r.Lang).Select(l => LessonReply(r, l, true)));
    }

    static Reply GetLesson(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var lesson = LessonOf(r);
        return lesson == null ? Reply.Empty() : Reply.One(LessonReply(r, lesson));
    }

    /// <summary>Keeps the answers given on the slide being left (the last one served).</summary>
    static void RecordAnswers(Req r, LessonProgress progress)
    {
        if (r["ClientResponse"].Trim() == "") return;
        progress.Answers.Add(new LessonAnswer { SlideID = progress.PausedSlideID, ClientResponse = r["ClientResponse"], At = Store.Now() });
    }

    static Reply GetSlide(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var lesson = LessonOf(r);
        if (lesson == null || !int.TryParse(r["SlideID"], out var n) || n < 1 || n > lesson.Slides.Count) return Reply.Empty();

        var progress = r.Store.Progress(r.User.Email, lesson.LessonID);
        RecordAnswers(r, progress);
        progress.PausedSlideID = Id(n);

        var slide = lesson.Slides[n - 1];
        var count = lesson.Slides.Count;
        return Reply.One(new
        {
            CurrentSlide = Id(n),
            slide.SlideDescription,
            slide.SlideTypeID,
            Audio = slide.Audio ?? "AA==",
            ContentID = $"{lesson.LessonID}-{n}",
            slide.ListTexts,
            Image = slide.Image ?? (slide.SlideTypeID == "2" ? Store.PlaceholderPng : null),
            Video = slide.Video ?? (slide.SlideTypeID == "3" ? "AAAA" : null),
            slide.External,
            slide.Questions,
            lesson.LessonID,
            lesson.Title,
            lesson.Description,
            lesson.Duration,
            NextSlideID = n < count ? Id(n + 1) : "0",
            NextSlideTypeID = n < count ? lesson.Slides[n].SlideTypeID : "0",
            FirstSlideID = "1",
            TotalSlides = Id(count),
            slide.HasBackGroundImage,
            BackGroundImage = (string?)null,
            PausedSlideID = n > 1 ? Id(n - 1) : "",   // the slide Previous goes back to
        });
    }

    /// <summary>After the last slide: keeps the last answers, marks the lesson completed, lists its resources.</summary>
    static Reply GetNEResources(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var lesson = LessonOf(r);
        if (lesson == null) return Reply.Empty();
        var progress = r.Store.Progress(r.User.Email, lesson.LessonID);
        RecordAnswers(r, progress);
        progress.PausedSlideID = Id(lesson.Slides.Count);
        progress.Completed = true;
        return Reply.Ok(lesson.Resources.Select(x => (object)new { x.ResourceName, x.ResourceLink }));
    }
}
