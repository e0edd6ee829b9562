/*
 * Keeps lines in a dictionary keyed by ID, where adding a line with an existing ID replaces the
 * earlier entry. TAPI lines are wrapped with a new random ID on every add. Lines are read back as
 * new lists, either all of them or filtered by type, and removed in bulk by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selvoTra.OnCall.CommAdapter
{
    public class PhoneLines
    {
        protected Dictionary<Guid, PhoneLine> _lines { get; set; }

        #region Constructor
        public PhoneLines()
        {
            _lines = new Dictionary<Guid, PhoneLine>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the stored instance, which is the one passed in.
        /// </summary>
        public PhoneLine Add(PhoneLine line)
        {
            if (_lines.ContainsKey(line.ID))
            {
                _lines[line.ID] = line;
            }
            else
            {
                _lines.Add(line.ID, line);
            }

            return _lines[line.ID];
        }

        public PhoneLine Add(Traysoft.AddTapi.TapiLine tapiLine)
        {    // TAPI: neue ID wird erzeugt, da es keine feststehende TAPI-ID gibt.
            var _line = new PhoneLine
            {
                ID = Guid.NewGuid(),
                Type = ChannelTypeEnum.TAPI,
                State = tapiLine.IsOpen ? ChannelStateEnum.OPEN : ChannelStateEnum.CLOSED,
                Name = tapiLine.Name,
                Title = tapiLine.Name
            };

            return Add(_line);
        }

        public List<PhoneLine> GetLines()
        {
            return _lines.Values.ToList();
        }

        public List<PhoneLine> GetLines(ChannelTypeEnum type)
        {
            return _lines.Values.Where(l => l.Type.Equals(type)).ToList();
        }

        public void RemoveLines(ChannelTypeEnum type)
        {
            // Keys are collected first and removed afterwards, so the dictionary is not changed
            // while it is being enumerated.
            List<Guid> _toRemove = new List<Guid>();
            foreach(var line in _lines)
            {
                if(line.Value.Type == type)
                {
                    _toRemove.Add(line.Key);
                }
            }

            foreach(var _id in _toRemove)
            {
                _lines.Remove(_id);
            }

            
        }
        #endregion
    }
}
