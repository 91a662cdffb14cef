/*
 * Applies a filter schedule and rotation to the photo named on the command line and writes the
 * result to the output file. It then prints the blob path built for an image DTO of random ids,
 * with the flag true and then false.
 */
using System;
using System.IO;
using SharedLib.Helpers;
using SharedLib.ImageProcessing;
using SharedLib.Models;

// Usage: Example <filter schedule> <rotation> <photo.jpg> <output.jpg>
using (var input = File.OpenRead(args[2]))
using (var output = File.Create(args[3]))
    ImageProcessor.ApplyFilters(input, output, args[0], int.Parse(args[1]));

var imageDto = new QuaroZoImageDto { ColumnId = Guid.NewGuid(), UserPhotoCodeGuid = Guid.NewGuid().ToString(), PhotoGuid = Guid.NewGuid() };
Console.WriteLine(BlobStorageHelper.CreateImageFilePath(imageDto, true));
Console.WriteLine(BlobStorageHelper.CreateImageFilePath(imageDto, false));
