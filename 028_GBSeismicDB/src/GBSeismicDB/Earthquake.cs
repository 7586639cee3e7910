/*
 * Holds the earthquake settings as a serializable business object: whether earthquake action
 * applies, whether vertical action is included, intensity, classification group and site grade.
 * Each setter ignores a value equal to the current one; otherwise it stores the value and raises
 * change notifications, also for the derived CanHasVerticalEarthquake when one of its inputs
 * changes. The protected constructor and GetObjectData read and write the same keys.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using GUIT;

namespace GBSeismicDB
{
    [Serializable]
    public class Earthquake : BusinessBase
    {
        /// <summary>
        /// Written under the "Version" key and checked through CheckVersion when reading, so the
        /// reader and writer agree on the stored layout.
        /// </summary>
        private const int _version = 0;
        private bool _hasEarthquake;
        private bool _hasVerticalEarthquake;
        private SeismicIntensity _intensity;
        private EarthquakeClassification _classification;
        private SiteGrade _siteGrade;

        public Earthquake()
        {
            // Only the earthquake flag gets a non-default start; the vertical flag is false and
            // the three enums start at their zero members I6D05g, C1 and I0.
            _hasEarthquake = true;
        }

        //反序列化
        protected Earthquake(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Key names read here must match those written in GetObjectData; each type comes from
            // the field's current value, which is already the right bool or enum type.
            CheckVersion(info, "Version", _version);
            _hasEarthquake = (bool)info.GetValue("_hasEarthquake", _hasEarthquake.GetType());
            _hasVerticalEarthquake = (bool)info.GetValue("_hasVerticalEarthquake", _hasVerticalEarthquake.GetType());
            _intensity = (SeismicIntensity)info.GetValue("_intensity", _intensity.GetType());
            _classification = (EarthquakeClassification)info.GetValue("_classification", _classification.GetType());
            _siteGrade = (SiteGrade)info.GetValue("_siteGrade", _siteGrade.GetType());
        }

        //序列化
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data goes first, matching the base constructor that runs before these keys are
            // read.
            base.GetObjectData(info, context);
            info.AddValue("Version", _version);
            info.AddValue("_hasEarthquake", _hasEarthquake);
            info.AddValue("_hasVerticalEarthquake", _hasVerticalEarthquake);
            info.AddValue("_intensity", _intensity);
            info.AddValue("_classification", _classification);
            info.AddValue("_siteGrade", _siteGrade);
        }

        public bool HasEarthquake
        {
            get
            {
                return this._hasEarthquake;
            }
            set
            {
                // An equal value returns early, so no notification is raised.
                if (value == _hasEarthquake)
                {
                    return;
                }
                _hasEarthquake = value;
                NotifyPropertyChanged("HasEarthquake");

                // CanHasVerticalEarthquake depends on this flag, so listeners re-read it too.
                NotifyPropertyChanged("CanHasVerticalEarthquake");
            }
        }

        public bool HasVerticalEarthquake
        {
            get
            {
                return this._hasVerticalEarthquake;
            }
            set
            {
                if (value == _hasVerticalEarthquake)
                {
                    return;
                }
                _hasVerticalEarthquake = value;
                NotifyPropertyChanged("HasVerticalEarthquake");
            }
        }

        public SeismicIntensity Intensity
        {
            get
            {
                return this._intensity;
            }
            set
            {
                if (value == _intensity)
                {
                    return;
                }
                _intensity = value;
                NotifyPropertyChanged("Intensity");
                // The intensity threshold also decides CanHasVerticalEarthquake.
                NotifyPropertyChanged("CanHasVerticalEarthquake");
            }
        }

        public EarthquakeClassification Classification
        {
            get
            {
                return this._classification;
            }
            set
            {
                if (value == _classification)
                {
                    return;
                }
                _classification = value;
                NotifyPropertyChanged("Classification");
            }
        }

        public SiteGrade SiteGrade
        {
            get
            {
                return this._siteGrade;
            }
            set
            {
                if (value == _siteGrade)
                {
                    return;
                }
                _siteGrade = value;
                NotifyPropertyChanged("SiteGrade");
            }
        }

        //getter
        public bool CanHasVerticalEarthquake
        {
            // Compares by enum order, so I8D20g, I8D30g (alias Intensity8) and I9D40g pass; I7D15g
            // gives false. HasVerticalEarthquake is not cleared when this turns false.
            get { return _hasEarthquake && _intensity >= SeismicIntensity.I8D20g; }
        }
    }
}
