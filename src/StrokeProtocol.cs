/*
 * Entity class mapped to the strokeprotocol table, holding only its integer key StrokeProtocolID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace StrokeProtocol
{
    /// <summary>
    /// Marked Serializable so instances can be binary-serialized.
    /// </summary>
    [Serializable]
    [Table( "strokeprotocol" )]
    public class StrokeProtocol
    {
        private int _StrokeProtocolID;

        [Key]
        public int StrokeProtocolID
        {
            get { return _StrokeProtocolID; }
            set { _StrokeProtocolID = value; }
        }

    }
}
