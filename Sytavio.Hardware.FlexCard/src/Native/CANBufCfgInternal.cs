/*
 * Packs a managed CAN buffer configuration into a flat layout: a type tag plus one union, whose
 * valid view depends on that tag. The constructor copies ids and payload bytes from the
 * back-reference that matches the type. It then folds the DLC and the boolean flags into a single
 * bit word with Bitfield.SetValue, each call building on the previous result.
 */
namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Type picks the view of UnionCanBufCfgInternal. The constructor fills the view from the
	/// back-reference that matches cfg.Type; other types leave the union zeroed.
	/// </summary>
	internal struct CANBufCfgInternal
	{
		internal CANBufCfgInternal(CANBufCfg cfg)
		{
			Type = cfg.Type;
			// Zeroing the whole union first leaves it all zero for None and Common, which no case
			// handles. It also makes the struct definitely assigned before its sub-fields are
			// written.
			UnionCanBufCfgInternal = default;

			switch (cfg.Type)
			{
				case CANBufCfgType.CANBufCfgTypeRxAll:
					UnionCanBufCfgInternal.RxAll.Condition = cfg.RxAll.Condition;
					UnionCanBufCfgInternal.RxAll.Reserved1 = cfg.RxAll.Reserved1;
					UnionCanBufCfgInternal.RxAll.Reserved2 = cfg.RxAll.Reserved2;
					break;
				case CANBufCfgType.CANBufCfgTypeRx:
					UnionCanBufCfgInternal.Rx.ID = cfg.Rx.Id;
					UnionCanBufCfgInternal.Rx.MaskID = cfg.Rx.MaskId;
					// Starts from 0, so only these two flags can be set: extended id and mask both
					// true give Bf1 = 3.
					UnionCanBufCfgInternal.Rx.Bf1 = Bitfield.SetValue(0, 0, cfg.Rx.EnableIDExtended);
					UnionCanBufCfgInternal.Rx.Bf1 = Bitfield.SetValue(UnionCanBufCfgInternal.Rx.Bf1, 1, cfg.Rx.EnableMask);
					break;
				case CANBufCfgType.CANBufCfgTypeTx:
					var tx = cfg.Tx;
					UnionCanBufCfgInternal.Tx.ID = tx.Id;
					// Data must hold at least eight bytes: a shorter array throws
					// IndexOutOfRangeException, and bytes past the eighth are ignored.
					UnionCanBufCfgInternal.Tx.Data1 = tx.Data[0];
					UnionCanBufCfgInternal.Tx.Data2 = tx.Data[1];
					UnionCanBufCfgInternal.Tx.Data3 = tx.Data[2];
					UnionCanBufCfgInternal.Tx.Data4 = tx.Data[3];
					UnionCanBufCfgInternal.Tx.Data5 = tx.Data[4];
					UnionCanBufCfgInternal.Tx.Data6 = tx.Data[5];
					UnionCanBufCfgInternal.Tx.Data7 = tx.Data[6];
					UnionCanBufCfgInternal.Tx.Data8 = tx.Data[7];
					// Length 4 keeps only the low four bits of the DLC, so 17 would store 1.
					// Example: DLC 8 with extended id and Tx request set and the other flags clear
					// gives 8 + 16 + 64 = 88.
					uint txBf = Bitfield.SetValue(0, 0, 4, tx.DLC);
					txBf = Bitfield.SetValue(txBf, 4, tx.EnableIDExtended);
					txBf = Bitfield.SetValue(txBf, 5, tx.EnableTxAcknowledge);
					txBf = Bitfield.SetValue(txBf, 6, tx.EnableTxRequest);
					UnionCanBufCfgInternal.Tx.Bf = Bitfield.SetValue(txBf, 7, tx.NewData);
					break;
				case CANBufCfgType.CANBufCfgTypeRemoteRx:
					var remoteRx = cfg.RemoteRx;
					UnionCanBufCfgInternal.RemoteRx.ID = remoteRx.Id;
					// Same layout as Tx but without NewData, so bit 7 stays 0.
					uint remoteRxBf = Bitfield.SetValue(0, 0, 4, remoteRx.DLC);
					remoteRxBf = Bitfield.SetValue(remoteRxBf, 4, remoteRx.EnableIDExtended);
					remoteRxBf = Bitfield.SetValue(remoteRxBf, 5, remoteRx.EnableTxAcknowledge);
					UnionCanBufCfgInternal.RemoteRx.Bf = Bitfield.SetValue(remoteRxBf, 6, remoteRx.EnableTxRequest);
					break;
				case CANBufCfgType.CANBufCfgTypeRemoteTx:
					var remoteTx = cfg.RemoteTx;
					UnionCanBufCfgInternal.RemoteTx.ID = remoteTx.Id;
					UnionCanBufCfgInternal.RemoteTx.Data1 = remoteTx.Data[0];
					UnionCanBufCfgInternal.RemoteTx.Data2 = remoteTx.Data[1];
					UnionCanBufCfgInternal.RemoteTx.Data3 = remoteTx.Data[2];
					UnionCanBufCfgInternal.RemoteTx.Data4 = remoteTx.Data[3];
					UnionCanBufCfgInternal.RemoteTx.Data5 = remoteTx.Data[4];
					UnionCanBufCfgInternal.RemoteTx.Data6 = remoteTx.Data[5];
					UnionCanBufCfgInternal.RemoteTx.Data7 = remoteTx.Data[6];
					UnionCanBufCfgInternal.RemoteTx.Data8 = remoteTx.Data[7];
					uint remoteTxBf = Bitfield.SetValue(0, 0, 4, remoteTx.DLC);
					remoteTxBf = Bitfield.SetValue(remoteTxBf, 4, remoteTx.EnableIDExtended);
					remoteTxBf = Bitfield.SetValue(remoteTxBf, 5, remoteTx.EnableTxAcknowledge);
					remoteTxBf = Bitfield.SetValue(remoteTxBf, 6, remoteTx.EnableTxRequest);
					// Auto response takes bit 7 here, which moves NewData to bit 8. With DLC 0 and
					// every flag set, Bf is 16 + 32 + 64 + 128 + 256 = 496.
					remoteTxBf = Bitfield.SetValue(remoteTxBf, 7, remoteTx.EnableAutoResponse);
					UnionCanBufCfgInternal.RemoteTx.Bf = Bitfield.SetValue(remoteTxBf, 8, remoteTx.NewData);
					break;
			}
		}

		/// <summary>
		/// Only the union view matching this value is filled by the constructor.
		/// </summary>
		internal CANBufCfgType Type;

		internal UnionCanBufCfgInternal UnionCanBufCfgInternal;
	}
}
