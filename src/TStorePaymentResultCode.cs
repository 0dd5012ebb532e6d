/*
 * Payment outcome with two values; PayFailure is zero, the default.
 */
using UnityEngine;

public enum TStorePaymentResultCode
{
    PayFailure,
    PaySuccess
}
