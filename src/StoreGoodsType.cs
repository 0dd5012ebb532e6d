/*
 * Names the two shop kinds; SecretShop is zero, the default.
 */
using UnityEngine;

public enum StoreGoodsType{
    SecretShop,
    PracticeShop
}
