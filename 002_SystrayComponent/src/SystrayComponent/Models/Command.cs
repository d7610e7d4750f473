/*
 * Pairs a string key with a value of any type, held in public fields.
 */
using System;

namespace UWP_Refactor.Models
{
    public struct Command
    {
        public string key;
        public Object value;
    }
}
