namespace Ralnono.Types
{
    /// <summary>
    /// This class holds the PC/SC card status.
    /// </summary>
    public class CardStatus
    {
        private CARD_STATUS _cardStatus;
        /// <summary>
        /// Null unless an ATR is supplied through the constructor or the setter.
        /// </summary>
        private byte[] _atr;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="cardStatus"></param>
        public CardStatus(CARD_STATUS cardStatus)
        {
            _cardStatus = cardStatus;
            // Callers reading atr must handle null.
            _atr = null;
        }

        /// <summary>
        /// Consturctor with Parameter passed.
        /// </summary>
        /// <param name="cardStatus"></param>
        /// <param name="atr"></param>
        public CardStatus(CARD_STATUS cardStatus, byte[] atr)
        {
            _cardStatus = cardStatus;
            // The ATR array is stored by reference, not copied.
            _atr = atr;
        }

        /// <summary>
        /// SCard Status
        /// </summary>
        public CARD_STATUS cardStatus
        {
            get { return _cardStatus; }
            set { _cardStatus = value; }
        }

        /// <summary>
        /// ATR
        /// </summary>
        public byte[] atr
        {
            get { return _atr; }
            set { _atr = value; }
        }
    }
}
