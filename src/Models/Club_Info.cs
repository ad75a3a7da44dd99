/*
 * Stores the club's profile as a bindable object: name, hotline, director phone, address, website,
 * logo and a start and end time. Every property except Id and Created_Date writes its private
 * field and then raises OnPropertyChanged with a string. That string must match the property name
 * exactly, or bound views miss the update.
 */
using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// đây là table {Club_Info} trong DB
    /// </summary>
    public class Club_Info: BaseViewModels
    {
        public int Id { get; set; }
        private string _Club_Name;
        private string _Club_Hotline;
        private string _Club_Director_Phone;
        private string _Club_Address;
        private string _Club_Website;
        private string _Club_Logo;
        /// <summary>
        /// Both times are nullable. Nothing here checks that End_Time comes after Start_Time or
        /// that either one is set.
        /// </summary>
        private DateTime? _Start_Time;
        private DateTime? _End_Time;

        public string Club_Name
        {
            get { return _Club_Name; }
            set
            {
                _Club_Name = value;
                OnPropertyChanged("Club_Name");
            }
        }
        public string Club_Hotline
        {
            get { return _Club_Hotline; }
            set
            {
                _Club_Hotline = value;
                OnPropertyChanged("Club_Hotline");
            }
        }
        public string Club_Director_Phone
        {
            get { return _Club_Director_Phone; }
            set
            {
                _Club_Director_Phone = value;
                OnPropertyChanged("Club_Director_Phone");
            }
        }
        public string Club_Address
        {
            get { return _Club_Address; }
            set
            {
                _Club_Address = value;
                OnPropertyChanged("Club_Address");
            }
        }
        public string Club_Website
        {
            get { return _Club_Website; }
            set
            {
                _Club_Website = value;
                OnPropertyChanged("Club_Website");
            }
        }
        public DateTime? Created_Date { get; set; }
        /// <summary>
        /// Club_Logo is only a string. This class does no loading or checking of it, and assigning
        /// the same text again still raises a notification.
        /// </summary>
        public string Club_Logo
        {
            get { return _Club_Logo; }
            set
            {
                _Club_Logo = value;
                OnPropertyChanged("Club_Logo");
            }
        }
        public DateTime? Start_Time
        {
            get { return _Start_Time; }
            set
            {
                _Start_Time = value;
                OnPropertyChanged("Start_Time");
            }
        }
        public DateTime? End_Time
        {
            get { return _End_Time; }
            set
            {
                _End_Time = value;
                OnPropertyChanged("End_Time");
            }
        }
    }
}
