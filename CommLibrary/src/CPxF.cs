/*
 * Holds one card's data: the card ID, a result code, a delay value and two fingerprint sample
 * buffers of FP_SIZE bytes each, all exposed through plain get/set properties with no checks.
 * MaxRetryTime is a public static field, so it is shared by all instances and any code can change
 * it.
 */
using System;

namespace CommLibrary
{
    /// <summary>
    /// 定義指紋卡類別
    /// </summary>
    public class CPxF
    {
        /// <summary>
        /// 每個指紋樣本大小386byte
        /// </summary>
        public const Int32 FP_SIZE = 386;
        /// <summary>
        /// 重試最大次數
        /// </summary>
        public static int MaxRetryTime = 2;
        /// <summary>
        /// 卡號
        /// </summary>
        private string mCardID = null;
        /// <summary>
        /// 取回指紋的結果
        /// </summary>
        private Int32 mRes = -1;
        /// <summary>
        /// 延遲讀取時間
        /// </summary>
        private Int32 mDoTime = 0;
        /// <summary>
        /// 取回指紋樣本1
        /// </summary>
        private byte[] mFP_1 = new byte[CPxF.FP_SIZE];
        /// <summary>
        /// 取回指紋樣版2
        /// </summary>
        private byte[] mFP_2 = new byte[CPxF.FP_SIZE];
        /// <summary>
        /// 建構指紋卡物件
        /// </summary>
        /// <param name="inCardID">卡號</param>
        public CPxF(string inCardID)
        {
            // Res starts at -1 and DoTime at 0, and both buffers start as zero-filled arrays of
            // FP_SIZE bytes.
            mRes = -1;
            mCardID = inCardID;
        }
        /// <summary>
        /// 取得卡號
        /// </summary>
        public string CardID
        {
            get
            {
                return mCardID;
            }
            set
            {
                mCardID = value;
            }
        }
        /// <summary>
        /// 取得取回指紋的結果
        /// </summary>
        public Int32 Res
        {
            get
            {
                return mRes;
            }
            set
            {
                mRes = value;
            }
        }
        /// <summary>
        /// doTime隨機延遲讀取時間,寫入卡的時候使用,request的時候不使用
        /// </summary>
        public Int32 DoTime
        {
            get
            {
                return mDoTime;
            }
            set
            {
                mDoTime = value;
            }
        }
        /// <summary>
        /// 取得指紋樣本1
        /// </summary>
        public byte[] FP_1
        {
            get
            {
                // The getter returns the internal array itself, so a caller writing into it
                // changes this object's sample.
                return mFP_1;
            }
            set
            {
                // The setter replaces the array without checking its length, so only the initial
                // buffers are sure to be FP_SIZE bytes long.
                mFP_1 = value;
            }
        }
        /// <summary>
        /// 取得指紋樣本2
        /// </summary>
        public byte[] FP_2
        {
            get
            {
                // Like FP_1, this returns the stored array itself, not a copy.
                return mFP_2;
            }
            set
            {
                mFP_2 = value;
            }
        }
    }
}
