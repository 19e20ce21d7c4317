using System;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace VELVORA.Trafo
{
    /// <summary>
    /// Converts points between two coordinate systems named as in PROJ ("epsg:4326", "velvora:gk3-d"), whose
    /// definitions stand in the given directory (see Proj). The computation is ProjNet's, datum shifts included.
    /// </summary>
    public class ProjectionConversion : IDisposable
    {
        private MathTransform hin;
        private MathTransform zurück;

        /// <summary>
        /// Throws when a system is not defined there or its definition cannot be read, before any point is converted.
        /// </summary>
        public ProjectionConversion(string pfad, string von, string nach)
        {
            CoordinateSystem quelle = Proj.Erzeugen(pfad, von);
            CoordinateSystem ziel = Proj.Erzeugen(pfad, nach);
            hin = new CoordinateTransformationFactory().CreateFromCoordinateSystems(quelle, ziel).MathTransform;
            zurück = hin.Inverse();
        }

        /// <summary>
        /// Converts the point in place from the first system into the second.
        /// </summary>
        public void Trafo(Koordinaten koordinaten)
        {
            Umrechnen(hin, koordinaten);
        }

        /// <summary>
        /// Converts the point in place from the second system back into the first.
        /// </summary>
        public void ReTrafo(Koordinaten koordinaten)
        {
            Umrechnen(zurück, koordinaten);
        }

        private static void Umrechnen(MathTransform transform, Koordinaten koordinaten)
        {
            if (transform == null)
                throw new ObjectDisposedException(nameof(ProjectionConversion));
            double[] punkt = transform.Transform(new[] { koordinaten.x, koordinaten.y });
            if (double.IsNaN(punkt[0]) || double.IsNaN(punkt[1]) || double.IsInfinity(punkt[0]) || double.IsInfinity(punkt[1]))
                throw new ArithmeticException(string.Format("Die Koordinaten {0} ; {1} lassen sich nicht umrechnen.", koordinaten.x, koordinaten.y));
            koordinaten.x = punkt[0];
            koordinaten.y = punkt[1];
        }

        public void Dispose()
        {
            hin = null;
            zurück = null;
        }
    }
}
