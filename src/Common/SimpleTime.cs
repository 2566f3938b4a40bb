/*
 * Serializable hour-and-minute value whose arithmetic wraps minutes at 60 and hours at 24. It is
 * mutable: AddMinutes carries whole hours into AddHours, and operator + changes its own copy of
 * left, adding right's minutes and then right's hours.
 */
using System;
using UnityEngine;

namespace PritaVo.Common
{
    [Serializable]
    public struct SimpleTime : IEquatable<SimpleTime>
    {
        [SerializeField] private int hours;
        [SerializeField] private int minutes;
        
        public int Hours
        {
            get => hours;
            private set => hours = value;
        }
    
        public int Minutes
        {
            get => minutes;
            private set => minutes = value;
        }
        
        
        public SimpleTime(int hours, int minutes)
        {
            this.hours = hours;
            this.minutes = minutes;
        }
    
        public SimpleTime ToAmPm()
        {
            // 13:05 becomes 1:05, and 12:30 becomes 0:30 because 12 % 12 is 0.
            return new SimpleTime(Hours % 12, Minutes);
        }
    
        public void AddHours(int hours)
        {
            Hours = (Hours + hours) % 24;
        }
    
        public void AddMinutes(int minutes)
        {
            // For 10:50 plus 25, the total is 75, so minutes become 15 and one hour carries over,
            // giving 11:15.
            var totalMinutes = Minutes + minutes;
            Minutes = totalMinutes % 60;
            AddHours(totalMinutes / 60);
        }

        public bool Equals(SimpleTime other)
        {
            return Hours == other.Hours && Minutes == other.Minutes;
        }
    
        public override bool Equals(object obj)
        {
            return obj is SimpleTime other && Equals(other);
        }
    
        public override int GetHashCode()
        {
            return HashCode.Combine(Hours, Minutes);
        }
    
        public static SimpleTime operator +(SimpleTime left, SimpleTime right)
        {
            // Left is a by-value copy, so the caller's operand stays unchanged.
            left.AddMinutes(right.minutes);
            left.AddHours(right.hours);
            
            return left;
        }
    }
}
