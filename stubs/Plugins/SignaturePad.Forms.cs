// Stand-in for the SignaturePad.Forms package (not served here): only the members the app calls.
// Nothing is drawn: the device adds the signer's strokes as points, and the "image" is their text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { None, Png, Jpeg }

    public class SignaturePadView : View
    {
        readonly List<Point[]> strokes = new List<Point[]>();

        public Color StrokeColor { get; set; } = Color.Black;
        public IEnumerable<IEnumerable<Point>> Strokes => strokes;
        public bool IsBlank => strokes.Count == 0;

        public void AddStroke(IEnumerable<Point> points) => strokes.Add(points.ToArray());

        public void Clear() => strokes.Clear();

        // One line per stroke, "x,y x,y ..."; an empty stream when nothing was signed.
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            var text = new StringBuilder();
            foreach (var stroke in strokes)
                text.AppendLine(string.Join(" ", stroke.Select(p => FormattableString.Invariant($"{p.X},{p.Y}"))));
            return Task.FromResult<Stream>(new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())));
        }
    }
}
