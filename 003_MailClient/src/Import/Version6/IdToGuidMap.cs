/*
 * Maps numeric ids to GUID strings and keeps each assignment stable for the lifetime of the map.
 */
using System;
using System.Collections.Generic;
using MailClient.Accounts;

namespace MailClient.Import.Version6
{
    internal class IdToGuidMap
    {
        /// <summary>
        /// An unknown id gets a fresh GUID, which is stored so later calls return the same value.
        /// </summary>
        public string GetGuid(ulong id)
        {
            if (!this.map.TryGetValue(id, out var value))
            {
                value = Guid.NewGuid().ToString();
                this.map[id] = value;
            }

            return value;
        }

        /// <summary>
        /// The first pair stored for an id wins, and later pairs are ignored.
        /// </summary>
        public void AddIdGuidPair(ulong id, string guid)
        {
            if (!this.map.ContainsKey(id))
            {
                this.map.Add(id, guid);
            }
        }


        private readonly Dictionary<ulong, string> map = new Dictionary<ulong, string>();
    }
}
