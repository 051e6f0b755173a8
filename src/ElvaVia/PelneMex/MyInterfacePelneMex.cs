using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ElvaVia.PelneMex
{
    #region カスタムインターフェース MyInterfacePelneMex

    /// <summary>
    /// Slots are bound by declaration order, because the interface derives from IUnknown with no
    /// IDispatch. Inserting, removing or reordering any member, including one inside the region,
    /// shifts every later slot, and calls then reach the wrong native function. The Guid must match
    /// the interface identifier the native object answers to in QueryInterface, or the cast to this
    /// interface fails.
    /// </summary>
    [ComImport,
    Guid("04030706-FE3E-123F-1232-ABDF4F5E77FF"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface MyInterfacePelneMex
    {
        //----------------------------------------------------------------------------
        // 最適化経路制御
        //----------------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_ThrowError();
        /// <summary>
        /// The name is converted to the system ANSI code page. Characters outside that page are
        /// replaced, so a path holding them may not reach the native side as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_LoadCSV(
            [In, MarshalAs(UnmanagedType.LPStr)]
                   string pFileName);
        /// <summary>
        /// Same ANSI conversion as the load call. A path that fails to round-trip may write to a
        /// different file than intended.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_SaveCSV(
            [In, MarshalAs(UnmanagedType.LPStr)]
                   string pFileName);
        /// <summary>
        /// With PreserveSig and a void return, this call reports no status. Any failure has to be
        /// seen through other calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_Run(
                   int nAlgorithm);
        /// <summary>
        /// These getters return the value directly with no error code beside it. A result read
        /// before a successful run cannot be told apart from a real one here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double Opt_GetInPathLength();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double Opt_GetOutPathLength();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double Opt_GetOptExecTime();
        /// <summary>
        /// Options are keyed by a plain int and carried as double. The key set and any integer
        /// options are defined on the native side only.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_SetOption(
                   int nOption, double nInNum);
        /// <summary>
        /// Returns the option as double. An integer option comes back converted to double.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double Opt_GetOption(int nOption);
        /// <summary>
        /// Only the address of In crosses, so an array is passed as ref arr[0], pinned for the
        /// length of the call. nInNum is the only length the native side receives, so it must not
        /// exceed the doubles available from that element onward. The native side must not keep the
        /// pointer after returning.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_Input(
            ref double In, int nInNum);
        /// <summary>
        /// Out is a bare address, like In, with no capacity passed beside it. The caller's buffer
        /// from that element onward must hold whatever the native side writes. pOutNum is by
        /// reference, so read it after the call instead of assuming it still holds the value passed
        /// in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Opt_Output(
            ref double Out,
            ref int pOutNum);

        //----------------------------------------------------------------------------
        // エッジ通信制御
        //----------------------------------------------------------------------------
        /// <summary>
        /// 同期対象となる EtherCAT ネットワーク番号の指定
        /// [Input]
        /// int NetID -> EtherCAT ネットワーク番号.0～3の範囲で指定
        /// [Return]
        /// bool      -> true:正常終了　false:処理失敗（引数 NetID が範囲外）
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool SetEcatNet(
            int NetID);
        /// <summary>
        /// 現在設定されている EtherCAT ネットワーク番号の取得
        /// [Input]
        /// [Return]
        /// int NetID -> EtherCAT ネットワーク番号.0～3の範囲で指定
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEcatNet();

        //----------------------------------------------------------------------------
        // 軸パラメータ登録
        //----------------------------------------------------------------------------
        /// <summary>
        /// 連動対象となる軸の登録
        /// 連動対象となる複数の SV の軸種別ポートAxisType を指定する.
        /// 連動対象の軸数を NumAxes に指定する.
        /// [Input]
        /// int NumAxes             -> 連動対象となる軸の数
        /// int[] AxisList          -> 軸種別ポートAxisTypeのListPort
        /// [Return]
        /// bool     -> true:正常終了　false:処理失敗 （0：情報取得成功、-1：情報取得に失敗）
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_SetAxes(
            int NumAxes,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)]
                int[] AxisList,
            ref int pErrCode);
        /// <summary>
        /// 連動対象となる軸数の取得
        /// [Input]
        /// [Return]
        /// int      -> 正常終了：0以上の連動対象となる軸数    異常終了：-1
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetNumAxes(ref int pErrCode);
        /// <summary>
        /// 連動対象の軸種別ポートAxisTypeの取得
        /// [Input]
        /// int AxisOrder           -> 取得対象となる連動軸の連動対象位置
        ///                            （0：先頭、最大値：連動する軸数 .1）
        /// [Return]
        /// int               -> 正常終了：連動する先頭から AxisOrder 番目の軸の
        ///                                  軸種別ポートAxisType 値
        ///                      異常終了：-1
        /// int pErrCode                    -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetAxisAt(
            int AxisOrder,
            ref int pErrCode);
        /// <summary>
        /// モーション開始時および停止時の速度パターン設定（Dec）
        /// [Input]
        /// int IxSpdPattType                   -> 速度パターン種別（IX_AXIS_SPEED_PATTERN_xxx）
        ///                                          IX_AXIS_SPEED_PATTERN_SCURVE　：S 字パターン
        ///                                          IX_AXIS_SPEED_PATTERN_TRAPE   ：台形パターン
        /// int SpeedMode                   -> 速度指令形式（IX_AXIS_SPEED_MODE_xxx）
        ///                                     IX_AXIS_SPEED_MODE_TIME：時間指定形式
        ///                                     IX_AXIS_SPEED_MODE_RATE：加速度指定形式
        /// double Vel                   	-> 目標速度 0<=設定値<=100000
        /// double Acc                   	-> 加速度 （加減速）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_TIME：　1 <= 設定値 <= 10000
        ///                                                                     （単位： ms）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_RATE：　1 <= 設定値 <= 100000
        ///                                                                     （単位： 100 * パルス /s^2 ）
        /// double Dec                   	-> 減速度 （停止減速）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_TIME：　1 <= 設定値 <= 10000
        ///                                                                     （単位： ms）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_RATE：　1 <= 設定値 <= 100000
        ///                                                                     （単位： 100 * パルス /s^2 ）
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_SetSpeedPatt(
            int IxSpdPattType, int SpeedMode,
            double Vel, double Acc, double Dec,
            ref int pErrCode);
        /// <summary>
        /// モーション開始時および停止時の速度パターン設定取得（Dec）
        /// [Input]
        /// [Return]
        /// int * pIxSpdPattType                   -> 速度パターン種別（IX_AXIS_SPEED_PATTERN_xxx）
        ///                                          IX_AXIS_SPEED_PATTERN_SCURVE　：S 字パターン
        ///                                          IX_AXIS_SPEED_PATTERN_TRAPE   ：台形パターン
        /// int * pSpeedMode                   -> 速度指令形式（IX_AXIS_SPEED_MODE_xxx）
        ///                                     IX_AXIS_SPEED_MODE_TIME：時間指定形式
        ///                                     IX_AXIS_SPEED_MODE_RATE：加速度指定形式
        /// double * pVel                   	-> 目標速度 0<=設定値<=100000
        /// double * pAcc                   	-> 加速度 （加減速）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_TIME：　1 <= 設定値 <= 10000
        ///                                                                     （単位： ms）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_RATE：　1 <= 設定値 <= 100000
        ///                                                                     （単位： 100 * パルス /s^2 ）
        /// double * pDec                   	-> 減速度 （停止減速）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_TIME：　1 <= 設定値 <= 10000
        ///                                                                     （単位： ms）
        ///                                 SpeedMode=IX_AXIS_SPEED_MODE_RATE：　1 <= 設定値 <= 100000
        ///                                                                     （単位： 100 * パルス /s^2 ）
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_GetSpeedPatt(
            ref int pIxSpdPattType, ref int pSpeedMode,
            ref double pVel, ref double pAcc, ref double pDec,
             ref int pErrCode);
        /// <summary>
        /// ICOP-Spl-MV2 命令のポーリング間隔および最小トリガ間隔の設定（Dec）
        /// [Input]
        /// int MinTrgTimeInterval_msec                 -> 最小トリガ間隔時間 （単位： msec）
        ///                                                リターンデータの収集間隔時間にも使用される
        ///                                                1<=MinTrgTimeInterval_msec<=1000
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_SetMinTrgIntv(
            int MinTrgTimeInterval_msec,
            ref int pErrCode);
        /// <summary>
        /// ICOP-Spl-MV2 命令のポーリング間隔および最小トリガ間隔の設定取得（Dec）
        /// [Input]
        /// []
        /// [Return]
        /// int       -> 最小トリガ間隔時間 （単位： msec）
        ///              リターンデータの収集間隔時間にも使用される
        ///              1<=MinTrgTimeInterval_msec<=1000
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetMinTrgIntv(
            ref int pErrCode);
        /// <summary>
        /// ICOP-Spl-MV2 命令のエンコーダ位置補正時間の設定（Dec）
        /// [Input]
        /// int TrgOfsTime_usec                 -> エンコーダ位置補正時間 （単位： usec）
        ///                                        0<=TrgOfsTime_usec<=5000
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_SetTrgOfsTime(
            int TrgOfsTime_usec,
            ref int pErrCode);
        /// <summary>
        /// ICOP-Spl-MV2 命令のエンコーダ位置補正時間の設定取得（Dec）
        /// [Input]
        /// [Return]
        /// int       -> エンコーダ位置補正時間 （単位： usec）
        ///              0<=TrgOfsTime_usec<=5000
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetTrgOfsTime(
            ref int pErrCode);

        //----------------------------------------------------------------------------
        // エンコーダ約束点情報テーブル操作
        //----------------------------------------------------------------------------
        /// <summary>
        /// 約束点情報テーブルの内容を全て削除する（Dec）
        /// [Input]
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_Clear(
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルの登録数取得（Dec）
        /// [Input]
        /// [Return]
        /// int      -> 正常終了：0以上の登録数    異常終了：-1
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_RefTable_GetSize(
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルへの追加(Dec)
        /// 約束点情報テーブルへ引数 PosArray に指定した軸の値を追加登録する。
        /// 追加位置は約束点テーブルの末尾
        /// [Input]
        /// double* PosArray                    -> 連動する軸の約束点
        /// bool IsTrgOut                       -> 現在約束点はトリガ出力か
        ///                                        true:トリガ出力 false:通常通過
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_AddItem(
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8)]
                double[] PosArray, bool IsTrgOut,
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルへの挿入(Dec)
        /// 約束点情報テーブルへ引数 PosArray に指定した軸の値を約束点テーブルの登録番号(ItemIndex)の位置に挿入する
        /// [Input]
        /// int ItemIndex                       -> 挿入対象となる登録番号(0.1.2.3…)
        /// double* PosArray                    -> 連動する軸の約束点
        /// bool IsTrgOut                       -> 現在約束点はトリガ出力か
        ///                                        true:トリガ出力 false:通常通過
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_InsertItem(
            int ItemIndex, ref double PosArray, bool IsTrgOut,
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルの編集(Dec)
        /// 約束点テーブルの登録番号(ItemIndex)位置の連動する軸の約束点を引数 PosArray で指定した位置情報に編集する
        /// [Input]
        /// int ItemIndex                       -> 挿入対象となる登録番号(0.1.2.3…)
        /// double* PosArray                    -> 連動する軸の約束点
        /// bool IsTrgOut                       -> 現在約束点はトリガ出力か
        ///                                        true:トリガ出力 false:通常通過
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_EditItem(
            int ItemIndex, ref double PosArray, bool IsTrgOut,
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルからの削除(Dec)
        /// 約束点情報テーブルから約束点テーブルの登録番号(ItemIndex)位置の情報を削除する
        /// [Input]
        /// int ItemIndex                       -> 削除対象となる登録番号(0.1.2.3…)
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_DeleteItem(
            int ItemIndex,
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルから任意の約束点データの取得(Dec)
        /// [Input]
        /// int ItemIndex                       -> 取得対象となる登録番号(0.1.2.3…)
        /// [Return]
        /// double* PosArray                    -> 連動する軸の約束点
        /// bool IsTrgOut                       -> 現在約束点はトリガ出力か
        ///                                        true:トリガ出力 false:通常通過
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        unsafe bool Spl_RefTable_GetItemData
            (int ItemIndex, ref double PosArrayBuf, bool* pIsTrgOut,
            ref int pErrCode);
        /// <summary>
        /// 約束点情報テーブルから任意の約束点のトリガ要求位置を取得(Dec)
        /// 約束点情報テーブルから対象となる連動する軸の引数 ItemIndex で指定する約束点のトリガ要求位置を取得する。
        /// [Input]
        /// int ItemIndex                       -> 取得対象となる登録番号(0.1.2.3…)
        /// [Return]
        /// double* PosArray                    -> 連動する軸のトリガ要求位置
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_RefTable_GetTrggerPosOf(
            int ItemIndex, ref double PosArrayBuf, ref int pErrCode);
        #region 減速機班対応 (ver.2.5.1.2)

        //----------------------------------------------------------------------------
        // 移動目標情報テーブル操作
        //----------------------------------------------------------------------------
        /// <summary>
        /// 移動目標情報テーブルの内容を全て削除する（Dec）
        /// [Input]
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_MotTable_Clear(ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルの生成（Dec）
        /// [Input]
        /// int SamplingTime_msec    -> 軌跡生成元の約束点間のサンプリング時間
        ///                             （単位 msec）
        ///                              1<=SamplingTime_msec<=1000
        /// [Return]
        /// bool      -> 正常終了：true      異常終了：false
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_MotTable_Build(
            int SamplingTime_msec, ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルのテーブルサイズ取得（Dec）
        /// [Input]
        /// [Return]
        /// int      -> 正常終了：0以上の登録数    異常終了：-1
        /// int pErrCode            -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_MotTable_GetSize(
            ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルの目標位置取得（Dec）
        /// [Input]
        /// int ItemIndex                       -> 算出位置 （0.1.2…）
        /// int AxisOrder                       -> 連動する軸の並び位置（0，1，2，3）
        /// [Return]
        /// double    -> 目標位置【PI】 　 　　 異常終了：-1
        /// int pErrCode                        -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        double Spl_MotTable_GetAxisPosAt(
            int ItemIndex, int AxisOrder,
            ref int pErrCode);
        /// <summary>
        /// 指定した約束点位置の対応する移動目標情報テーブルの位置取得（Dec）
        /// 移動目標情報テーブルから指定したインデックスの約束点位置に対応する移動目標情報テーブルの位置を取得する 
        /// [Input]
        /// int RefpIdx        -> 約束点情報テーブルのインデックス
        /// [Return]
        /// int         -> 約束点情報テーブルのインデックスに対応する移動目標情報テーブルのインデックス　 　　 異常終了：-1
        /// int pErrCode       -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_MotTable_GetItemIdxOfRefp(
            int RefpIdx, ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルへの挿入（Dec）
        /// [Input]
        /// int ItemIndex       -> 移動目標情報テーブルのインデックス(0，1，2..）
        /// double[] PosArray   -> 移動目標位置(［pulse］)
        /// [Return]
        /// bool        -> 正常終了：true         異常終了：false
        /// int pErrCode      -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_MotTable_InsertItem(
            int ItemIndex, ref double PosArray,
            ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルの編集（Dec）
        /// [Input]
        /// int ItemIndex       -> 移動目標情報テーブルのインデックス(0，1，2..）
        /// double[] PosArray   -> 移動目標位置(［pulse］)
        /// [Return]
        /// bool        -> 正常終了：true         異常終了：false
        /// int pErrCode      -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_MotTable_EditItem(
            int ItemIndex, ref double PosArray,
            ref int pErrCode);
        /// <summary>
        /// 移動目標情報テーブルからの削除（Dec）
        /// [Input]
        /// int ItemIndex       -> 移動目標情報テーブルのインデックス(0，1，2..）
        /// [Return]
        /// bool        -> 正常終了：true         異常終了：false
        /// int pErrCode      -> 異常終了時のエラーコード
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_MotTable_DeleteItem(
            int ItemIndex,
            ref int pErrCode);
        #endregion
        /// <summary>
        /// 移動機能指令
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_Move_Start(
            int StartItemIndex,
            ref int pErrCode);
        /// <summary>
        /// Every Spl_ and Trg_ call uses PreserveSig, so a native failure never becomes an
        /// exception. The caller must check the bool result and ErrCode after each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_Move_Stop(
            ref int pErrCode);
        /// <summary>
        /// bool parameters and returns on a COM interface default to the two-byte VARIANT_BOOL
        /// form, not the four-byte Win32 BOOL. The native signature must use the same width. Adding
        /// a MarshalAs attribute here changes what crosses.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Spl_Move_SetHold(
            bool IsHold,
            ref int pErrCode);
        /// <summary>
        /// All three counters are by reference and are written by the native side. Read them only
        /// after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetRunSts(ref int RunStepCount, ref int RemStepCount,
            ref int ErrCode);
        /// <summary>
        /// Like the call above but without the remaining count. ErrCode is by reference and is
        /// checked the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Spl_GetRunStepSts(ref int RunStepCount, ref int ErrCode);

        //----------------------------------------------------------------------------
        // エンコーダ比較出力表推奨処理
        //----------------------------------------------------------------------------
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_InitCmp(int NetID, int SlvPhysAddr, ref int ErrCode);
        /// <summary>
        /// Unlike the Spl_ calls, each Trg_ call names its network and slave on every call. Nothing
        /// here carries a selection from one call to the next.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetEnc(int NetID, int SlvPhysAddr, int Channel, int Mode,
                            int EncInitCnt, ref int ErrCode);
        /// <summary>
        /// Width and Margin are plain ints. Their units are defined on the native side only.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetCmp(int NetID, int SlvPhysAddr, int Channel,
                        int Mode, int Width, int Margin, ref int ErrCode);
        /// <summary>
        /// IsEnable is an int rather than bool, so it crosses as four bytes regardless of the bool
        /// default. Any int value passes through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetEncEnable(int NetID, int SlvPhysAddr, int Channel,
                                    int IsEnable, ref int ErrCode);
        /// <summary>
        /// Same int form as the encoder enable. The value is not narrowed to true or false on the
        /// way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetCmpEnable(int NetID, int SlvPhysAddr, int Channel,
                                    int IsEnable, ref int ErrCode);
        /// <summary>
        /// CmpPos, CmpCnt and FaultCnt are all written through references in one call. Read them
        /// together after it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_GetCmpStatus(int NetID, int SlvPhysAddr, int Channel,
                        ref int CmpPos, ref int CmpCnt, ref int FaultCnt,
                        ref int ErrCode);
        /// <summary>
        /// EncCntX and EncCntY are returned as a pair from one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_GetEncStatus(int NetID, int SlvPhysAddr, int Channel,
                        ref int EncCntX, ref int EncCntY, ref int ErrCode);
        /// <summary>
        /// Writes one entry at Addr. Filling a range takes one call per entry, or the table call
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetCmpData(int NetID, int SlvPhysAddr, int Channel,
              int Addr, int CntX, int CntY, ref int ErrCode);
        /// <summary>
        /// The count is passed as a plain int, and no table buffer crosses with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetCmpNum(int NetID, int SlvPhysAddr, int Channel,
                        int cmpNum, ref int ErrCode);
        /// <summary>
        /// CntX and CntY are written by reference for the entry at Addr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_GetCmpFaultData(int NetID, int SlvPhysAddr, int Channel, int Addr,
                                      ref int CntX, ref int CntY, ref int ErrCode);

        /// <summary>
        /// pTable is the address of the first table entry, and dataNum is the only bound passed
        /// with it. The buffer must hold at least dataNum ints from that element, and stays pinned
        /// only for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_SetCmpTable(int NetID, int SlvPhysAddr, int Channel,
                            ref int pTable, int dataNum, ref int ErrCode);
        /// <summary>
        /// Takes no output value beyond ErrCode, so the bool result is the only sign the call took
        /// effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool Trg_ManualOut(int NetID, int SlvPhysAddr, int Channel, ref int ErrCode);
    };
    #endregion
}
