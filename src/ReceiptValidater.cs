/*
 * A Unity singleton whose public ValidatePurchase passes its private success and failure handlers
 * to a two-argument overload. As shown, that overload and both handlers have empty bodies.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Purchasing.Security;

[UsedImplicitly]
public class ReceiptValidater : Singleton<ReceiptValidater> {
    public void ValidatePurchase() {
        ValidatePurchase(OnValidationSuccess, OnValidationFailure);
    }

    private void ValidatePurchase(Action success, Action failure) {
    }

    private void OnValidationSuccess() { }

    private void OnValidationFailure() { }
}
