/*
 * Checks the image pipeline end to end: Photo builds a small JPEG in memory,
 * ImageProcessor.ApplyFilters chooses a filter window from a schedule string by the photo's EXIF
 * capture time, or by the current time for a stored file, and Filter reloads the output to confirm
 * it is a JPEG with fixed Make and Model tags before returning its size. A schedule holds lines of
 * an HHMM start time, optionally followed by ';' and filter codes. Lines may be split by a real
 * newline, by CRLF, or by the two characters backslash and n.
 */
using System;
using System.IO;
using SharedLib.Helpers;
using SharedLib.ImageProcessing;
using SharedLib.Models;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.MetaData.Profiles.Exif;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

public class SharedLibTests
{
    // A 4x2 JPEG, with an EXIF DateTimeOriginal when a time is given; with none, no EXIF profile is saved.
    static byte[] Photo(string taken)
    {
        using (var image = new Image<Rgba32>(4, 2))
        using (var stream = new MemoryStream())
        {
            image.MetaData.ExifProfile = new ExifProfile();
            if (taken != null)
                image.MetaData.ExifProfile.SetValue(ExifTag.DateTimeOriginal, taken);
            image.SaveAsJpeg(stream);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Runs the stream overload entirely in memory and returns the output's dimensions, so a resize
    /// window shows up as width 8 and an untouched photo as width 4.
    /// </summary>
    static (int Width, int Height) Filter(string taken, string filters, int rotation)
    {
        var output = new MemoryStream();
        ImageProcessor.ApplyFilters(new MemoryStream(Photo(taken)), output, filters, rotation);
        using (var image = Image.Load(output.ToArray(), out IImageFormat format))
        {
            Assert.Equal("JPEG", format.Name);
            Assert.Equal("Vistapix", image.MetaData.ExifProfile.GetValue(ExifTag.Make).Value);
            Assert.Equal("L@1", image.MetaData.ExifProfile.GetValue(ExifTag.Model).Value);
            return (image.Width, image.Height);
        }
    }

    [Fact]
    public void FiltersAPhotoByTheTimeItWasTaken()
    {
        // 09:00 falls in the 08:00 window, whose contrast keeps the size, so only the rotation shows.
        Assert.Equal((2, 4), Filter("2020:05:01 09:00:00", "0800;C1,2\\n1000;R8x6", 90));
        // A photo with no capture time makes the stream overload throw rather than fall back to
        // any window.
        Assert.ThrowsAny<Exception>(() => Filter(null, "0800;R8x6", 0));
    }

    [Theory]
    [InlineData("2020:05:01 10:00:00", "0800;C1\\n1000;R8x6", 8)]  // a window starts at its time
    [InlineData("2020:05:01 09:00:00", "0800;R8x6\n0900", 4)]      // a bare time ends the window before it
    [InlineData("2020:05:01 23:59:00", "0800;C1\r\n2300;R8x6", 8)] // the last window runs to 2400
    [InlineData("2020:05:01 07:59:00", "0800;R8x6", 4)]            // no window: no filter
    public void ChoosesTheFilterWindow(string taken, string filters, int width)
    {
        // Worked case: at 09:00 with "0800;R8x6" then a bare "0900", the 0800 window ends at 0900,
        // so 09:00 falls into the empty window and the width stays 4.
        Assert.Equal(width, Filter(taken, filters, 0).Width);
    }

    [Fact]
    public void ParsesFilterStrings()
    {
        // Codes are case-insensitive ("c" parses as contrast), a comma is read as the decimal
        // separator (1,2 becomes 1.2f), and the two letters GS select Gaussian sharpen.
        var resize = new Filter("R800x600");
        Assert.Equal((FilterType.Resize, 800, 600), (resize.FilterType, resize.Width, resize.Height));
        var contrast = new Filter("c1,2");
        Assert.Equal((FilterType.Contrast, 1.2f), (contrast.FilterType, contrast.Value));
        var sharpen = new Filter("GS1.5");
        Assert.Equal((FilterType.GaussianSharpen, 1.5f), (sharpen.FilterType, sharpen.Value));
    }

    [Fact]
    public void FiltersAStoredFileByTheTimeNow()
    {
        var file = new FileInfo(Path.GetTempFileName());
        var photo = Photo(null);
        File.WriteAllBytes(file.FullName, photo);
        // A window with no filters leaves the file byte for byte unchanged, while "0000;R8x6"
        // rewrites it in place; a window starting at 0000 runs to 2400, so it matches any current
        // time.
        ImageProcessor.ApplyFilters(file, "0000");
        Assert.Equal(photo, File.ReadAllBytes(file.FullName));

        ImageProcessor.ApplyFilters(file, "0000;R8x6");
        using (var image = Image.Load(file.FullName))
            Assert.Equal((8, 6), (image.Width, image.Height));
    }

    [Fact]
    public void BlobPathsRoundTrip()
    {
        var dto = new QuaroZoImageDto { ColumnId = Guid.NewGuid(), UserPhotoCodeGuid = "code", PhotoGuid = Guid.NewGuid() };
        // Passing true gives the processed/ prefix and false gives unprocessed/, followed by
        // ColumnId, UserPhotoCodeGuid and PhotoGuid with a .jpeg extension.
        var path = BlobStorageHelper.CreateImageFilePath(dto, true);
        Assert.Equal($"processed/{dto.ColumnId}/code/{dto.PhotoGuid}.jpeg", path);
        Assert.StartsWith("unprocessed/", BlobStorageHelper.CreateImageFilePath(dto, false));

        // Parsing the path back recovers all three ids.
        var back = BlobStorageHelper.CreateImageDtoFromPath(path);
        Assert.Equal((dto.ColumnId, dto.UserPhotoCodeGuid, dto.PhotoGuid), (back.ColumnId, back.UserPhotoCodeGuid, back.PhotoGuid));
    }
}
