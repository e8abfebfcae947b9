{"code":0,"unionid":"wx_unionid_000001","headimgurl":""}
