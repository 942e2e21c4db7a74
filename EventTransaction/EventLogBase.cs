/*
 * Represents one event log entry that XmlSerializer can write and read. Callers use the plain
 * Description, which is marked XmlIgnore, while the serialized form carries only
 * EncodedDescription, converted through Utility in both directions.
 */
using System;
using System.Xml.Serialization;
using DataResource;

namespace EventTransaction {
    public class EventLogBase {
        private int _id;
        private ulong _timestamp;
        private EventLevel _level;
        private EventLogType _eventType;
        private string _encodedDescription;
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild instances when
        /// reading XML.
        /// </summary>
        public EventLogBase() { }

        public EventLogBase(int id) {
            Id = id;
        }

        public EventLogBase(int id, EventLevel level, EventLogType type, string description, ulong timestamp)
            : this(id) {
            Level = level;
            Type = type;
            Description = description;
            Timestamp = timestamp;
        }
        
        public int Id {
            get { return _id; }
            set { _id = value; }
        }

        public ulong Timestamp {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        public EventLevel Level {
            get { return _level; }
            set { _level = value; }
        }

        public EventLogType Type {
            get { return _eventType; }
            set { _eventType = value; }
        }

        
        [XmlIgnore]
        public string Description {
            // Null or empty encoded text is returned as it is, without decoding.
            get {
                if (!string.IsNullOrEmpty(EncodedDescription)) {
                    return Utility.FromBase64String(EncodedDescription);
                }
                return EncodedDescription;
            }
            set {
                // Null or empty input is ignored, so assigning it never clears an earlier
                // description.
                if (!string.IsNullOrEmpty(value)) {
                    EncodedDescription = Utility.ToBase64String(value);
                }
            }
        }

        /// <summary>
        /// Public and not ignored, so this is the description form written to and read from XML.
        /// </summary>
        public string EncodedDescription {
            get { return _encodedDescription; }
            set { _encodedDescription = value; }
        }
    }
}
