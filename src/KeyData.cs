namespace Shooting
{
    /// <summary>
    /// The keys held on this tick, as InputCapture fills them.
    /// </summary>
    public struct KeyData
    {
        public bool ArrowLeft;
        public bool ArrowRight;
        public bool ArrowUp;
        public bool ArrowDown;
        public bool Key_Shift;//低速
        public bool Key_Z;//射击
        public bool Key_X;//炸弹
        public bool Key_R;//Retry
        public bool Key_C;//特性判定框
        public bool Key_Ctrl;//快进
        public bool Key_ESC;//暂停
        public bool Key_plus;//回放加速
        public bool Key_minus;//回放减速
    }
}
