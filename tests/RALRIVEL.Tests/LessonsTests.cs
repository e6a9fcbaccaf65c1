// Nutrition-education lessons: lesson list, a lesson's start page, slides, answers, resume and the
// success page, against the stand-in server. Each test uses its own lesson, so their order does not matter.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class LessonsTests
    {
        readonly AppFixture fx;
        public LessonsTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>Pumps the device until the screen satisfies <paramref name="ok"/> (timers such as the image slide's run meanwhile).</summary>
        string Until(Func<string, bool> ok, string what, int seconds = 20)
        {
            // Unlike HomeTests' WaitFor, a timeout throws XunitException naming what was awaited
            // along with the last screen, so the test fails at the wait itself.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            string screen;
            while (!ok(screen = fx.Screen))
            {
                if (clock.Elapsed.TotalSeconds > seconds) throw new Xunit.Sdk.XunitException($"waited for {what}:\n{screen}");
                // Each round lets the device run its pending work and timers before the screen is
                // read again.
                fx.Device.WaitIdle(400, 1000);
            }
            return screen;
        }

        /// <summary>
        /// With Multiline, $ ends each line, so Next counts as enabled only if nothing but spaces
        /// follows "Button: Next" on its line. Any other trailing text counts as off.
        /// </summary>
        static bool NextEnabled(string screen) => Regex.IsMatch(screen, @"Button: Next\s*$", RegexOptions.Multiline);

        /// <summary>Taps the side menu's row named <paramref name="item"/>.</summary>
        void Menu(string item)
        {
            // Opens the side menu only if the screen does not already show it open.
            if (!fx.Screen.Contains("[menu open]")) fx.Do("menu");
            var lines = fx.Screen.Split('\n');
            int list = fx.Find("List:");
            // The whole row text after "N. " must equal the escaped item, so a row with a longer
            // text does not match. First throws if no row matches.
            var row = lines.Select(l => Regex.Match(l, @"^\s+(\d+)\. " + Regex.Escape(item) + @"\s*$")).First(m => m.Success);
            fx.Do($"row {list} {row.Groups[1].Value}");
        }

        /// <summary>Opens the lesson's start page from the list and starts it from its first slide (Start, or Start Over).</summary>
        string StartLesson(string title)
        {
            // The lesson list loads after a server reply, so the title is awaited before it is
            // tapped.
            Until(s => s.Contains(title), "the lesson " + title);
            fx.Do($"tap {fx.Find(title)}");
            Until(s => s.Contains("Button: Start"), "the lesson's start page");
            // Find matches by substring, so "Button: Start" also finds a "Start Over" button.
            fx.Do($"tap {fx.Find("Button: Start")}");
            // "] 1 of " followed by a digit marks the first slide's counter.
            return Until(s => Regex.IsMatch(s, @"\] 1 of \d"), "the first slide");
        }

        string Next(string expect)
        {
            // Waits for the expected text, not a fixed delay, because the next slide appears only
            // after the app has done its work.
            fx.Do($"tap {fx.Find("Button: Next")}");
            return Until(s => s.Contains(expect), expect);
        }

        [Fact]
        public void LessonRunsThroughItsQuestionToTheSuccessPageAndIsShownCompleted()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            fx.Do($"tap {fx.Find("Button: Nutrition Education")}");
            var screen = StartLesson("Healthy Snacks for Kids");
            Assert.Contains("Small stomachs need food every few hours.", screen);

            Next("2 of 4");
            // Slide 2 keeps Next off until its image timer has finished.
            Until(NextEnabled, "the image slide to finish");
            screen = Next("3 of 4");
            Assert.Contains("Which snack is the best choice?", screen);
            // Picking row 1 of the answer list is what turns Next on.
            fx.Do($"row {fx.Find("List:")} 1");
            Assert.True(NextEnabled(fx.Screen), fx.Screen);

            Next("4 of 4");
            // Moving past the question sends it as "question : answer" in ClientResponse of the
            // following GetSlide call.
            Assert.Equal("Which snack is the best choice? : Apple slices with cheese", fx.Calls("GetSlide").Last()["ClientResponse"]);
            screen = Next("Resources");
            Assert.Contains("Snack ideas (PDF)", screen);
            screen = Next("Congratulations!");
            Assert.Contains("You completed Healthy Snacks for Kids.", screen);

            fx.Do($"tap {fx.Find("Button: Classes")}");
            screen = Until(s => s.Contains("Healthy Snacks for Kids"), "the lesson list");
            var lines = screen.Split('\n');
            // The lesson's status icon is on the element line just above its title, so line title
            // - 1 must hold LessonCompleted.png.
            int title = Array.FindIndex(lines, l => l.Contains("Healthy Snacks for Kids"));
            Assert.Contains("LessonCompleted.png", lines[title - 1]);
        }

        [Fact]
        public void UnansweredQuestionKeepsNextOffAndIsSentBareThenTheLastAnswerGoesWithTheResources()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            Menu("Nutrition Education");
            Until(s => s.Contains("Healthy Snacks for Kids"), "the English lessons");
            // Español replaces the list, so the English title must be gone.
            fx.Do($"tap {fx.Find("Button: Español")}");
            var screen = Until(s => s.Contains("Meriendas saludables para niños"), "the Spanish lessons");
            Assert.DoesNotContain("Healthy Snacks for Kids", screen);
            StartLesson("Meriendas saludables para niños");

            // The Spanish lesson has two slides. Its question on slide 2 starts unanswered, with
            // Next off.
            screen = Next("2 of 2");
            Assert.False(NextEnabled(screen), screen);
            // Tapping Next while it is off must not reach the server, so the GetSlide count stays
            // the same.
            int calls = fx.Calls("GetSlide").Count;
            fx.Do($"tap {fx.Find("Button: Next")}");
            Assert.Equal(calls, fx.Calls("GetSlide").Count);

            // Previous leaves the question unanswered: the question goes without " : answer".
            fx.Do($"tap {fx.Find("Button: Previous")}");
            Until(s => s.Contains("1 of 2"), "the first slide again");
            // Going back fetches slide 1, and ClientResponse carries the bare question.
            Assert.Equal("¿Cuál merienda es la mejor opción?", fx.Calls("GetSlide").Last()["ClientResponse"]);

            Next("2 of 2");
            fx.Do($"row {fx.Find("List:")} 1");
            Next("Resources");
            // On the last slide the answer goes out with GetNEResources instead of GetSlide,
            // together with the lesson's ID.
            var sent = fx.Calls("GetNEResources").Last();
            Assert.Equal("2", sent["LessonID"]);
            Assert.Equal("¿Cuál merienda es la mejor opción? : Manzana con queso", sent["ClientResponse"]);
        }

        [Fact]
        public void ResumeStartsAtTheSlideAfterTheLastOneSeen()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            Menu("Nutrition Education");
            StartLesson("Shopping with Your WIC Card");
            var screen = Next("2 of 3");
            // A video slide finishes only when the player reports its position; with no player it stays unfinished.
            Assert.Contains("VideoPlayer", screen);
            Assert.False(NextEnabled(screen), screen);

            // Leaving in the middle of a lesson through the menu shows the lesson as in progress
            // on the list.
            Menu("Nutrition Education");
            var lines = Until(s => s.Contains("Shopping with Your WIC Card"), "the lesson list").Split('\n');
            Assert.Contains("LessonInProgress.png", lines[Array.FindIndex(lines, l => l.Contains("Shopping with Your WIC Card")) - 1]);
            fx.Do($"tap {fx.Find("Shopping with Your WIC Card")}");
            Until(s => s.Contains("Button: Resume"), "Resume");
            // Resume is expected to open slide 3, the one after the unfinished video slide that
            // was seen last.
            fx.Do($"tap {fx.Find("Button: Resume")}");
            screen = Until(s => s.Contains("3 of 3"), "the slide after the video");
            Assert.Contains("Find WIC stores near you", screen);
        }
    }
}
