// Upload a document, through the app's start. No built screen routes to the upload screen yet,
// so after sign-in the test opens it the way the program routes to it: RootPage's UploadDocuments menu type.
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class DocumentsTests
    {
        readonly AppFixture fx;
        /// <summary>
        /// Each test instance creates its own temp folder, so the files of different tests do not
        /// collide.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("upload-").FullName;
        public DocumentsTests(AppFixture fx) { this.fx = fx; fx.ToLogin(); }

        /// <summary>
        /// Because this method is named File, it hides System.IO.File inside the class. That is why
        /// the body and the tests write System.IO.File in full.
        /// </summary>
        string File(string name, byte[] bytes)
        {
            var path = Path.Combine(dir, name);
            System.IO.File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>Signed in, on the upload screen with the first document type picked.</summary>
        string OpenUpload()
        {
            fx.SignIn(AppFixture.Email, AppFixture.Password);
            // The navigation is queued on the Xamarin.Forms main thread, and WaitIdle lets the
            // device run it before the screen is read. The cast expects MainPage to be a RootPage
            // after sign-in.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                ((RootPage)Xamarin.Forms.Application.Current.MainPage).NavigateToMenuPageAsync(Enums.MenuType.UploadDocuments));
            fx.Device.WaitIdle();
            Assert.Contains("== Upload Documents ==", fx.Screen);
            // Picks index 0 of the document type picker. The PDF test later expects DocID "1" for
            // this choice.
            return fx.Do($"pick {fx.Find("Picker")} 0");
        }

        [Fact]
        public void ASmallPdfUploadsAndTheServerHoldsItsBytes()
        {
            // A minimal PDF written in ASCII. The server's FileDoc is later compared with the
            // Base64 of exactly these bytes.
            var pdf = File("letter.pdf", System.Text.Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj<<>>endobj\ntrailer<<>>\n%%EOF\n"));
            OpenUpload();
            var screen = fx.Do($"tap {fx.Find("Button: Choose a File")}");
            // Choose a File makes the app ask for a file, and the device's "path" command answers
            // with a path on disk.
            Assert.Contains("the app asks", screen);
            screen = fx.Do("path " + pdf);
            Assert.Contains("] letter.pdf\n", screen);
            Assert.Contains("] PDF\n", screen);
            fx.Do($"type {fx.Find("Editor")} November pay stub");
            screen = fx.Do($"tap {fx.Find("Button: Confirm")}");
            Assert.Contains("Your document has been submitted successfully.", screen);

            var call = fx.Calls("UploadClientDoc").Last();
            // FileDoc must hold the file's full bytes in Base64, and FileType must be the
            // upper-case "PDF" shown on the screen.
            Assert.Equal(Convert.ToBase64String(System.IO.File.ReadAllBytes(pdf)), call["FileDoc"]);
            Assert.Equal("PDF", call["FileType"]);
            Assert.Equal("1", call["DocID"]);
            Assert.Equal("November pay stub", call["Note"]);

            screen = fx.Do($"tap {fx.Find("Button: Done")}");
            Assert.Contains("Button: Choose a File", screen);
        }

        [Fact]
        public void AFileOver5MBOrOfAnotherTypeIsRefused()
        {
            // Counted first, so the last check proves that neither refused file reached the
            // server, whatever earlier tests uploaded.
            var before = fx.Calls("UploadClientDoc").Count;
            // 5000001 bytes is one byte over 5,000,000, and the test expects that to break the 5
            // MB limit.
            var big = File("big.pdf", new byte[5000001]);
            // A two-byte .txt file, small enough that only its type can be the reason it is
            // refused.
            var text = File("notes.txt", new byte[] { 104, 105 });
            OpenUpload();
            fx.Do($"tap {fx.Find("Button: Choose a File")}");
            var screen = fx.Do("path " + big);
            Assert.Contains("Max Document File Size 5 MB", screen);
            // "answer 0" closes the alert with its first button.
            fx.Do("answer 0");

            fx.Do($"tap {fx.Find("Button: Choose a File")}");
            screen = fx.Do("path " + text);
            Assert.Contains("Document format should be PDF or DOCX or DOC only", screen);
            fx.Do("answer 0");
            Assert.Contains("== Upload Documents ==", fx.Screen);
            Assert.Equal(before, fx.Calls("UploadClientDoc").Count);
        }

        [Fact]
        public void APhotoUploadsWithItsNoteCutTo100Characters()
        {
            // The file's bytes come from the Base64 literal. The test only checks that the upload
            // carries them unchanged.
            var png = File("card.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            OpenUpload();
            fx.Do($"tap {fx.Find("Button: Take a Picture")}");
            var screen = fx.Do("path " + png);
            Assert.Contains("Review the picture", screen);
            // 120 characters are typed but the editor keeps 100. The counter therefore reads 0
            // remaining, and the note sent is the first 100.
            screen = fx.Do($"type {fx.Find("Editor")} {new string('a', 120)}");
            Assert.Contains("characters remaining : 0", screen);
            Assert.Contains($": {new string('a', 100)}\n", screen);
            screen = fx.Do($"tap {fx.Find("Button: Confirm")}");
            Assert.Contains("You are done!", screen);
            var call = fx.Calls("UploadClientDoc").Last();
            Assert.Equal(new string('a', 100), call["Note"]);
            // A photo is sent with the lower-case "png", unlike the "PDF" of a chosen document.
            Assert.Equal("png", call["FileType"]);
            Assert.Equal(Convert.ToBase64String(System.IO.File.ReadAllBytes(png)), call["FileDoc"]);
        }
    }
}
