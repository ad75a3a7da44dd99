/*
 * Holds per-table display state: an id, a name, two money counts, a timer string, status and step
 * strings, brushes, float opacities and disabled flags for start, stop and pause, and a
 * DispatcherTimer reference. It computes nothing. Every property is a private field behind a
 * getter and a setter that stores the value and then calls the inherited OnPropertyChanged with
 * that property's name. No setter compares old and new values, so assigning an equal value still
 * makes the call. No relation between fields, such as between an opacity and its disabled flag, is
 * enforced here; callers keep the values consistent.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows.Media;
using System.Windows.Threading;

namespace Billiards_Manage_Software.Models
{
    public class Cus_Table_Home : BaseViewModels
    {
        /// <summary>
        /// The int fields start at 0, the strings at null, the floats at 0 and the bools at false
        /// until a caller assigns them.
        /// </summary>
        private int _Id;
        private int _Table_Product_Money;
        private int _Table_Game_Money;
        private int _Type;
        private string _Table_Name;
        private string _Table_Timer;
        private string _Cus_Background;
        /// <summary>
        /// Nullable, so Active starts as null rather than 0, and code reading it must handle that
        /// case apart from every byte value.
        /// </summary>
        private byte? _Active;
        /// <summary>
        /// Only a reference is kept: nothing in this class creates, starts or stops this timer.
        /// </summary>
        private DispatcherTimer _Blink;
        /// <summary>
        /// Typed SolidColorBrush, narrower than the Brush type of the two text foreground fields,
        /// so only a solid brush can be assigned to Backgorund_Color.
        /// </summary>
        private SolidColorBrush _Backgorund_Color;
        private Brush _Text_Foreground;
        private Brush _Text_Foreground_Money;
        /// <summary>
        /// Holds a float, like the three opacity fields below it, not a Brush.
        /// </summary>
        private float _Cart_Foreground;
        private float _Start_Opacity;
        private float _Stop_Opacity;
        private float _Pause_Opacity;
        private bool _Start_Disabled;
        private bool _Stop_Disabled;
        private bool _Pause_Disabled;
        private string _Step;
        private string _Wind_End_Income;
        /// <summary>
        /// Nullable, while _Type and _Table_Price_Unit are plain ints that default to 0.
        /// </summary>
        private int? _Id_Table_Type;
        private int _Table_Price_Unit;
        private string _Table_Status;
        public int Id
        {
            get => _Id;
            set
            {
                _Id = value;
                OnPropertyChanged(nameof(Id));
            }
        }
        /// <summary>
        /// Product and game money are kept in separate ints; nothing here sums them, so any total
        /// is worked out by the caller.
        /// </summary>
        public int Table_Product_Money
        {
            get => _Table_Product_Money;
            set
            {
                _Table_Product_Money = value;
                OnPropertyChanged(nameof(Table_Product_Money));
            }
        }
        public int Table_Game_Money
        {
            get => _Table_Game_Money;
            set
            {
                _Table_Game_Money = value;
                OnPropertyChanged(nameof(Table_Game_Money));
            }
        }
        public string Table_Name
        {
            get => _Table_Name;
            set
            {
                _Table_Name = value;
                OnPropertyChanged(nameof(Table_Name));
            }
        }
        public string Cus_Background
        {
            get => _Cus_Background;
            set
            {
                _Cus_Background = value;
                OnPropertyChanged(nameof(Cus_Background));
            }
        }
        /// <summary>
        /// Stored as text, so elapsed time arrives already formatted; nothing here ticks or updates
        /// it.
        /// </summary>
        public string Table_Timer
        {
            get => _Table_Timer;
            set
            {
                _Table_Timer = value;
                OnPropertyChanged(nameof(Table_Timer));
            }
        }
        public SolidColorBrush Backgorund_Color
        {
            get => _Backgorund_Color;
            set
            {
                _Backgorund_Color = value;
                OnPropertyChanged(nameof(Backgorund_Color));
            }
        }
        public Brush Text_Foreground
        {
            get => _Text_Foreground;
            set
            {
                _Text_Foreground = value;
                OnPropertyChanged(nameof(Text_Foreground));
            }
        }
        public Brush Text_Foreground_Money
        {
            get => _Text_Foreground_Money;
            set
            {
                _Text_Foreground_Money = value;
                OnPropertyChanged(nameof(Text_Foreground_Money));
            }
        }
        public float Cart_Foreground
        {
            get => _Cart_Foreground;
            set
            {
                _Cart_Foreground = value;
                OnPropertyChanged(nameof(Cart_Foreground));
            }
        }
        /// <summary>
        /// Replacing Blink only swaps the reference and makes the notification call; a previous
        /// timer keeps running unless the caller stops it first.
        /// </summary>
        public DispatcherTimer Blink
        {
            get => _Blink;
            set
            {
                _Blink = value;
                OnPropertyChanged(nameof(Blink));
            }
        }
        /// <summary>
        /// Each opacity is stored independently of its matching disabled flag; setting one never
        /// updates the other.
        /// </summary>
        public float Start_Opacity
        {
            get => _Start_Opacity;
            set
            {
                _Start_Opacity = value;
                OnPropertyChanged(nameof(Start_Opacity));
            }
        }
        public float Stop_Opacity
        {
            get => _Stop_Opacity;
            set
            {
                _Stop_Opacity = value;
                OnPropertyChanged(nameof(Stop_Opacity));
            }
        }
        public float Pause_Opacity
        {
            get => _Pause_Opacity;
            set
            {
                _Pause_Opacity = value;
                OnPropertyChanged(nameof(Pause_Opacity));
            }
        }
        public bool Start_Disabled
        {
            get => _Start_Disabled;
            set
            {
                _Start_Disabled = value;
                OnPropertyChanged(nameof(Start_Disabled));
            }
        }
        public bool Stop_Disabled
        {
            get => _Stop_Disabled;
            set
            {
                _Stop_Disabled = value;
                OnPropertyChanged(nameof(Stop_Disabled));
            }
        }
        public bool Pause_Disabled
        {
            get => _Pause_Disabled;
            set
            {
                _Pause_Disabled = value;
                OnPropertyChanged(nameof(Pause_Disabled));
            }
        }
        public byte? Active
        {
            get => _Active;
            set
            {
                _Active = value;
                OnPropertyChanged(nameof(Active));
            }
        }
        public int Type
        {
            get => _Type;
            set
            {
                _Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        public string Step
        {
            get => _Step;
            set
            {
                _Step = value;
                OnPropertyChanged(nameof(Step));
            }
        }
        /// <summary>
        /// A string, unlike the int money properties, so any arithmetic on it needs parsing by the
        /// caller.
        /// </summary>
        public string Wind_End_Income
        {
            get => _Wind_End_Income;
            set
            {
                _Wind_End_Income = value;
                OnPropertyChanged(nameof(Wind_End_Income));
            }
        }
        public int? Id_Table_Type
        {
            get => _Id_Table_Type;
            set
            {
                _Id_Table_Type = value;
                OnPropertyChanged(nameof(Id_Table_Type));
            }
        }
        public int Table_Price_Unit
        {
            get => _Table_Price_Unit;
            set
            {
                _Table_Price_Unit = value;
                OnPropertyChanged(nameof(Table_Price_Unit));
            }
        }
        /// <summary>
        /// Free text; no set of allowed values is checked here.
        /// </summary>
        public string Table_Status
        {
            get => _Table_Status;
            set
            {
                _Table_Status = value;
                OnPropertyChanged(nameof(Table_Status));
            }
        }
    }
}
