/*
 * Holds the table of scene setting codes and their display texts; its keys set the range and
 * starting value of every scene parameter.
 */
using System;
using System.Collections.Generic;

namespace FeatureLcu2071 {
    public static class Lcu2071ViewModelDefaults {
        /// <summary>
        /// The =&gt; body builds a new dictionary on each read, so callers never share one. The
        /// keys are not in numeric order, but together they cover every value from 0x00 through
        /// 0x0F.
        /// </summary>
        public static Dictionary<byte, String> SceneSettings => new Dictionary<byte, String> {
            { 0x00, @"Hidden" },
            { 0x01, @"Remote with Override" },
            { 0x02, @"Remote locked ON" },
            { 0x08, @"Remote locked OFF" },
            { 0x03, @"RTC with Override" },
            { 0x09, @"RTC locked ON" },
            { 0x0A, @"RTC locked OFF" },
            { 0x0B, @"Automatic on Sensor 1 with Override" },
            { 0x0C, @"Automatic on Sensor 1 locked ON" },
            { 0x0D, @"Automatic on Sensor 1 locked OFF" },
            { 0x0E, @"Automatic on Sensor 2 with Override" },
            { 0x0F, @"Automatic on Sensor 2 locked ON" },
            { 0x04, @"Automatic on Sensor 2 locked OFF" },
            { 0x05, @"Time with Override" },
            { 0x06, @"Always ON" },
            { 0x07, @"Always OFF" }
        };
    }
}
