/*
 * Carries a pole's identity and name, optional coordinates and distance from it, and an
 * accompanying message.
 */
using System;

namespace MelroNor.Models
{
    public class PoleLocationDto
    {
        public Guid PoleGuid { get; set; }

        public double? DistanceFromPole { get; set; }

        public string PoleName { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string Message { get; set; }
    }
}
