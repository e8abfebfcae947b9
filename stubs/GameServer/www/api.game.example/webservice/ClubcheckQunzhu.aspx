{"code":0,"arrays":0}
